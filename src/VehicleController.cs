using UnityEngine;

public class VehicleController : MonoBehaviour {

	public GameObject excavator1;		//excavator 1 assigned from Inspector
	public GameObject excavator2;		//excavator 2  assigned from Inspector
	public GameObject dumper;		//Dumper  assigned from Inspector
	public GameObject[] exc;

	// Use this for initialization
	void Start () {

		// The dumper stays frozen until ChangeCar hands control to it.
		dumper.GetComponent<Rigidbody> ().isKinematic = true;
		ActiveExc ();
		GetComponent<AudioListener> ().enabled = true;
	

	}
	
	public void ActiveExc()
	{
		for (int i = 0; i < exc.Length; i++) {
			// Only the excavator at the saved choice index stays active; a missing key reads 0,
			// keeping the first.
			if (i != PlayerPrefs.GetInt ("choice")) {
				exc [i].SetActive (false);
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void ChangeCar()
	{
		dumper.GetComponent<Rigidbody> ().isKinematic = false;
		dumper.GetComponent<CarController> ().enabled = true;

		dumper.GetComponent<CarController> ().Default ();

		dumper.GetComponent<Rotation> ().enabled = true;
	}

	/// <summary>
	/// The flag is not used; both vehicles receive ApplyBreaks, and SendMessage logs an error if
	/// neither has a receiver.
	/// </summary>
	public void ApplyBreaks(bool a)
	{
		excavator1.SendMessage ("ApplyBreaks");
		dumper.SendMessage ("ApplyBreaks");
	}


}
