using UnityEngine;

/// <summary>
/// Like Singleton, for the match scene: Instance is the loaded one of type T, or a new object
/// carrying it, and it goes with the scene.
/// </summary>
public class SingletonGameLogic<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
