/*
 * Leapfrogs a repeating tile: once the camera is more than one tile height past it, it jumps
 * numOfObjects tiles that way.
 */
using UnityEngine;

public class ObjectResetter_Script : MonoBehaviour {

	public Transform focusedCamera;
	float unitSize;
	public int numOfObjects;
	public GameObject starPrefeb;
	Vector3 starPosition;
	// Use this for initialization
	void Start () 
	{
		unitSize = GetComponent<SpriteRenderer>().bounds.size.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(focusedCamera.position.y > (transform.position.y + unitSize))
		{
			// With three 10-unit tiles, a tile at y 0 jumps to 30 once the camera passes 10.
			transform.position = new Vector3(transform.position.x,transform.position.y + (unitSize * numOfObjects), transform.position.z);

		}

		if(focusedCamera.position.y < (transform.position.y - unitSize))
		{
			transform.position = new Vector3(transform.position.x,transform.position.y - (unitSize * numOfObjects), transform.position.z);

		}
	} 

}
