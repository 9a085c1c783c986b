// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events): the values, sprite, text and
// click listeners that the scripts in src/ use; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

	public class UnityEvent {
		List<Action> listeners = new List<Action> ();

		public void AddListener (Action call) {
			listeners.Add (call);
		}

		public void Invoke () {
			listeners.ForEach (call => call ());
		}
	}
}

namespace UnityEngine.UI {

	public class Slider : Behaviour {
		public float value;
	}

	public class Scrollbar : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		public Image image { get { return GetComponent<Image> (); } }

		// Listeners added at run time are not copied by Instantiate, as in Unity.
		internal override void Cloned () {
			onClick = new Events.UnityEvent ();
		}

		// The host's part: a player's click on an active, enabled button.
		public void Click () {
			if (enabled && gameObject.activeInHierarchy) {
				onClick.Invoke ();
			}
		}
	}
}
