/*
 * Tracks the target's height each frame, keeping the vertical gap measured at start; x and z stay
 * put.
 */
using UnityEngine;

public class CameraFollow_Script : MonoBehaviour {

	public Transform targetObject;
	Vector3 targetPosition;
	float yDiff;

	Vector3 tempPosition = Vector3.zero;
	// Use this for initialization
	void Start () 
	{
		targetPosition = transform.position;
		if (targetObject)
		{
			yDiff = transform.position.y - targetObject.position.y; 
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (!targetObject){return;}
		targetPosition.y = targetObject.position.y;
		targetPosition.y += yDiff;
		tempPosition = transform.position;
		// Lerp with t of 1 returns the target height exactly, so this snaps rather than eases.
		tempPosition.y = Mathf.Lerp(transform.position.y, targetPosition.y, 1f);
		transform.position = tempPosition;
	}
}
