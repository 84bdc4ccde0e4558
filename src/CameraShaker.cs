using UnityEngine;
using System.Collections;

public class CameraShaker : MonoBehaviour {

	public float shakeAmount=0.2f;
	public int shakeCount=8;

	// Shakes the camera sideways for a moment, then puts it back where it was. Only x is touched, so
	// the camera keeps following on y.
	public void Shake(){
		StartCoroutine(shakeCamera());
	}

	IEnumerator shakeCamera(){
		Vector3 tempPosition=transform.position;
		float originalX=tempPosition.x;
		for(int i=0;i<shakeCount;i++){
			tempPosition=transform.position;
			tempPosition.x=originalX+(i%2==0 ? shakeAmount : -shakeAmount);
			transform.position=tempPosition;
			yield return null;
		}
		tempPosition=transform.position;
		tempPosition.x=originalX;
		transform.position=tempPosition;
	}
}
