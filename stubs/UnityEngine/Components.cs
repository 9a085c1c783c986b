// Stand-in for Unity's built-in components and assets that the scripts in src/ use: camera and
// raycasts against box colliders (no physics simulation), rigidbodies whose velocity the host's
// part sets, animation, sound (recorded, not played), text, sprites and textures decoded and
// encoded for real through SkiaSharp, and WWW reading file:// and http:// addresses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return GameObject.all.Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}

		// No projection: a screen point lies 100 pixels a unit from the screen's centre, and the
		// ray runs along the camera's forward.
		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 offset = new Vector3 ((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100, 0);
			return new Ray (transform.position + transform.rotation * offset, transform.forward);
		}
	}

	public static class Physics {
		// The nearest enabled box collider of an active object on the ray.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider box in GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<BoxCollider> ())) {
				float distance;
				if (box.enabled && box.Hit (ray, out distance) && distance < hitInfo.distance) {
					hitInfo.collider = box;
					hitInfo.distance = distance;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Behaviour { }

	// A unit box scaled by the object's own scale, axis-aligned around its position.
	public class BoxCollider : Collider {
		internal bool Hit (Ray ray, out float distance) {
			Vector3 middle = transform.position, scale = transform.localScale;
			Vector3 half = new Vector3 (Math.Abs (scale.x), Math.Abs (scale.y), Math.Abs (scale.z)) / 2;
			float near = 0, far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++) {
				float from = ray.origin[axis], step = ray.direction[axis], low = middle[axis] - half[axis], high = middle[axis] + half[axis];
				if (Math.Abs (step) < 1e-6f) {
					if (from < low || from > high) {
						far = -1;
					}
					continue;
				}
				near = Math.Max (near, Math.Min ((low - from) / step, (high - from) / step));
				far = Math.Min (far, Math.Max ((low - from) / step, (high - from) / step));
			}
			distance = near;
			return near <= far;
		}
	}

	// Handed to OnCollisionEnter by the host's part, as physics would.
	public class Collision {
		public Collision (GameObject other) {
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
	}

	public class AnimationState {
		public float speed = 1;
		public float time;
		public float length = 1;
	}

	// No playback: clips are states made on first use; the last one asked for is recorded.
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public string lastPlayed;

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey (name)) {
					states[name] = new AnimationState ();
				}
				return states[name];
			}
		}

		public bool Play (string animation) {
			lastPlayed = animation;
			return true;
		}

		public void CrossFade (string animation) {
			lastPlayed = animation;
		}
	}

	public class AudioClip : Object { }

	// Records what it is asked to play.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip) {
			played.Add (clip);
		}
	}

	public class AudioListener : Behaviour { }

	public class TextMesh : Component {
		public string text;
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture2D : Texture {
		SKBitmap bitmap;

		public Texture2D (int width, int height) {
			bitmap = new SKBitmap (width, height);
		}

		public int width { get { return bitmap.Width; } }
		public int height { get { return bitmap.Height; } }

		// Decodes PNG or JPG data, taking its size.
		public bool LoadImage (byte[] data) {
			SKBitmap decoded = SKBitmap.Decode (data);
			if (decoded != null) {
				bitmap = decoded;
			}
			return decoded != null;
		}

		public byte[] EncodeToJPG () {
			using (SKImage image = SKImage.FromBitmap (bitmap))
			using (SKData data = image.Encode (SKEncodedImageFormat.Jpeg, 75)) {
				return data.ToArray ();
			}
		}
	}

	public class Sprite : Object {
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture };
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	// Fetches in the background; a coroutine that yields it waits until it is done.
	public class WWW {
		static readonly HttpClient client = new HttpClient ();
		readonly Task<byte[]> download;

		public WWW (string url) {
			download = url.StartsWith ("file://") ? Read (new Uri (url).LocalPath) : client.GetByteArrayAsync (url);
		}

		static Task<byte[]> Read (string path) {
			try {
				return Task.FromResult (File.ReadAllBytes (path));
			} catch (Exception e) {
				return Task.FromException<byte[]> (e);
			}
		}

		public bool isDone { get { return download.IsCompleted; } }
		public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
		public string text { get { return Encoding.UTF8.GetString (download.Result); } }

		public Texture2D texture {
			get {
				Texture2D texture = new Texture2D (8, 8);
				texture.LoadImage (download.Result);
				return texture;
			}
		}
	}
}
