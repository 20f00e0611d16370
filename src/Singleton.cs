using UnityEngine;

/// <summary>
/// Component that exists once: Instance is the loaded one of type T, or a new object carrying it
/// when there is none (as SingletonGameLogic finds it), and it is kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = SingletonGameLogic<T>.Instance;
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
