using UnityEngine;

public class CameraAttachedObjectScript : MonoBehaviour {

	Transform mainCamera;
	Vector3 positionStoer = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.main.transform;
		positionStoer = transform.position;
	}

	void Update () 
	{

		// Only Y follows the camera; X and Z keep the values captured in Start.
		positionStoer.y = mainCamera.position.y;
		transform.position = positionStoer;
	
	}

}
