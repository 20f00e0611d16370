using UnityEngine;

/// <summary>
/// The private constructor means only this class can create an instance.
/// </summary>
public class SingletonDatos
{
	private static volatile SingletonDatos SingletonObject;

	private SingletonDatos () 
	{ 

	}  

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
