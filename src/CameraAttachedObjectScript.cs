/*
 * Keeps this object at its starting x and z while matching the main camera's height every frame.
 */
using UnityEngine;

public class CameraAttachedObjectScript : MonoBehaviour {

	Transform mainCamera;
	Vector3 positionStore = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
		mainCamera = Camera.main.transform;
		positionStore = transform.position;
	}

	void Update () 
	{

		positionStore.y = mainCamera.position.y;
		transform.position = positionStore;
	
	}

}
