/*
 * On each load of a scene with build index 1, 2 or 4, adds a copy of the header prefab under the
 * first child of "UI Root".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Header : MonoBehaviour {

	public GameObject headerPrefab;
    public GameObject header;
    private const string UI_ROOT = "UI Root";

	private void OnEnable()
	{
		SceneManager.sceneLoaded += EscenaCargada;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= EscenaCargada;
	}

	private void EscenaCargada(Scene scene, LoadSceneMode mode)
	{
		if (scene.buildIndex == 2 || scene.buildIndex == 1 || scene.buildIndex == 4)
		{
			
			GameObject go = GameObject.Find(UI_ROOT);
			// Scenes without a "UI Root" object get no header.
			if (go != null)
			{
				header = NGUITools.AddChild(go.transform.GetChild(0).gameObject, headerPrefab);
				header.transform.localPosition = new Vector3(0, -7, 0);
				// Anchors the header's first child sprite to the header itself.
				header.transform.GetChild(0).GetComponent<UISprite>().SetAnchor(header.transform);
			}
		}
	}
}
