/*
 * Moves the object back and forth forever between its starting position and pointB, with each leg
 * taking about 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class MoverPuntoAB : MonoBehaviour {
	
	//the object will move between its starting position and this position
	public Vector3 pointB;
 
	IEnumerator Start() {
		Vector3 pointA = transform.position;
		while (true) {
			yield return StartCoroutine(MoveObject(transform, pointA, pointB, 3.0f));
			yield return StartCoroutine(MoveObject(transform, pointB, pointA, 3.0f));
		}
	}
 
	IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
		var i= 0.0f;
		// Progress grows by deltaTime / time on each frame, so it reaches 1 after time seconds. At
		// 60 fps with 3 s, each step is about 0.0056. Lerp clamps the last overshoot, so the
		// object ends exactly on endPos.
		var rate= 1.0f/time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
}
