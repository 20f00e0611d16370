// Stand-in for NGUI (UIToggle): a checkbox or, with a group, a radio button; a click flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle that changed, during its onChange callbacks.</summary>
	public static UIToggle current;

	/// <summary>Toggles sharing a non-zero group are exclusive: one on turns the others off.</summary>
	public int group;
	public bool optionCanBeNone;
	/// <summary>The value at Start, unless code set one before.</summary>
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mSet;

	public bool value
	{
		get { return mIsActive; }
		set { mSet = true; Set(value); }
	}

	protected virtual void Start()
	{
		if (!mSet) mIsActive = startsActive;
		mSet = true;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (!state && group != 0 && !optionCanBeNone) return;
		mIsActive = state;
		if (state && group != 0)
		{
			foreach (UIToggle t in Object.FindObjectsOfType<UIToggle>())
				if (t != this && t.group == group && t.mIsActive)
				{
					t.mIsActive = false;
					t.Changed();
				}
		}
		Changed();
	}

	void Changed()
	{
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}

	protected virtual void OnClick()
	{
		if (!enabled) return;
		if (group != 0 && mIsActive && !optionCanBeNone) return;
		value = !value;
	}
}
