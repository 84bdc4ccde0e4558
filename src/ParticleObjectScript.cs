/*
 * Keeps this object on the target's position, 2 units further along z, each physics step, and does
 * nothing while no target is set.
 */
using UnityEngine;

public class ParticleObjectScript : MonoBehaviour {

	public Transform targetObject;
	Vector3 currentPosition;
	Vector3 currentRotation;
	// Use this for initialization
	void Start () 
	{
		currentPosition = transform.position;
		currentRotation = transform.eulerAngles;
	
	}
	
	void FixedUpdate () 
	{
		if(!targetObject){return;}
		transform.LookAt(targetObject.position);
		currentRotation.y = transform.eulerAngles.y;
		currentRotation.z = transform.eulerAngles.z;
		// x rotation keeps its starting value; y and z follow LookAt.
		transform.eulerAngles = currentRotation;

		currentPosition.x = targetObject.transform.position.x;
		currentPosition.y = targetObject.transform.position.y;
		currentPosition.z = targetObject.transform.position.z + 2;
		transform.position = currentPosition;
	
	}
}
