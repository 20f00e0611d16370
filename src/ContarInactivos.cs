using UnityEngine;

public class ContarInactivos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Debug.Log (transform.childCount);
		// Activates every direct child, including those inactive at scene load.
		for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild(i).gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
}
