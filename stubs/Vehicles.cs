// Stand-ins for the outside scripts on the level's objects: the car's driving and damage scripts
// (VehicleControl, VehicleGUI, VehicleDamage, CarDamage), the dumper's (CarController, Rotation),
// the on-screen joystick (EasyJoystick) and the camera follow (SmoothFollow). No vehicle physics.
using UnityEngine;

public class VehicleControl : MonoBehaviour {
	public static bool isParked;
	bool moving;

	// Sets isParked once each time its car comes to rest after moving.
	void Update () {
		bool movingNow = GetComponent<Rigidbody> ().velocity.magnitude > 0.01f;
		if (moving && !movingNow) {
			isParked = true;
		}
		moving = movingNow;
	}
}

public class VehicleGUI : MonoBehaviour { }

public class VehicleDamage : MonoBehaviour { }

public class CarDamage : MonoBehaviour { }

public class CarController : MonoBehaviour {
	public void Default () {
		Debug.Log ("CarController Default");
	}

	void ApplyBreaks () {
		Debug.Log ("CarController ApplyBreaks");
	}
}

public class Rotation : MonoBehaviour { }

public class EasyJoystick : MonoBehaviour {
	public Transform XAxisTransform;
	public Transform YAxisTransform;
}

public class SmoothFollow : MonoBehaviour { }
