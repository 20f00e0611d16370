// Stand-in for NGUI (UIButton): runs its onClick list when clicked while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button being clicked, during its onClick callbacks.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>False when the component or its collider is off; setting it switches the collider
	/// (or the component when there is no collider).</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
