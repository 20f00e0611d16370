/*
 * Gives the UILabel on this object a new random colour about every 0.1 seconds while enabled, with
 * each channel between 0.1 and 0.9.
 */
using UnityEngine;

public class RandomizeColor : MonoBehaviour
{
	UILabel me;
	float count = 0.0f;

	void OnEnable() { me = gameObject.GetComponent<UILabel>(); }

	void Update ()
	{
		if (me != null)
		{
			count  += Time.deltaTime;

			if (count > 0.1f)
			{
				count = 0.0f;
				me.color = new Color(Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f));
			}
		}
	}

	void OnDisable() { me = null; }
}
