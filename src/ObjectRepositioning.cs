/*
 * On start, uses the 1-based selected level to pick one reference transform. Depending on the
 * flags, it copies that transform's pose onto this object, activates only that reference and
 * deactivates the rest, or both.
 */
using UnityEngine;

public class ObjectRepositioning : MonoBehaviour {

	public Transform[] referenceObjects;

	public int selectedObject;

	public bool ObjectActivation;
	public bool ObjectReposition;
	// Use this for initialization
	void Start () {
		selectedObject=LevelSelection.levelSeleted;

		if(ObjectReposition){
			for(int i=0;i<referenceObjects.Length;i++){
				// Level 2 picks index 1; a level of 0 or past the end matches none, leaving the
				// pose unchanged and deactivating every reference.
				if(i==selectedObject-1){
					transform.position=referenceObjects[i].position;
					transform.eulerAngles=referenceObjects[i].eulerAngles;
				}
			}
		}
		if(ObjectActivation){
			for(int i=0;i<referenceObjects.Length;i++){
				if(i==selectedObject-1){
					referenceObjects[i].gameObject.SetActive(true);
				}
				else{
					referenceObjects[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
