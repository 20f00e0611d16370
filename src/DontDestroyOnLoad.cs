using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	
	/// <summary>
	/// This runs in Start, so a scene load that happens before the first Start still destroys the
	/// object.
	/// </summary>
	void Start(){
		//Este objeto es al que nunca destruiremos
		DontDestroyOnLoad (gameObject);
	}
}
