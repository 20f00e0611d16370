// Stand-in for NGUI (UISpriteAnimation): shows in turn the atlas sprites whose names start with namePrefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;

	string mPrefix = "";
	bool mActive = true;
	float mDelta;
	int mIndex;
	List<string> mNames;

	/// <summary>A new prefix takes its frames from the sprite's atlas (UIAtlas.spriteNames), sorted by name.</summary>
	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			if (mPrefix == value) return;
			mPrefix = value ?? "";
			mNames = null;
			mIndex = 0;
		}
	}

	public bool isPlaying { get { return mActive; } }

	/// <summary>The number of frames found for the prefix.</summary>
	public int frames { get { return Names().Count; } }

	public void Play() { mActive = true; }

	public void Pause() { mActive = false; }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		List<string> names = Names();
		UISprite sp = GetComponent<UISprite>();
		if (sp != null && names.Count > 0) sp.spriteName = names[0];
	}

	List<string> Names()
	{
		if (mNames != null) return mNames;
		mNames = new List<string>();
		UISprite sp = GetComponent<UISprite>();
		if (sp != null && sp.atlas != null && sp.atlas.spriteNames != null)
		{
			foreach (string n in sp.atlas.spriteNames)
				if (string.IsNullOrEmpty(mPrefix) || n.StartsWith(mPrefix)) mNames.Add(n);
			mNames.Sort(string.CompareOrdinal);
		}
		return mNames;
	}

	protected virtual void Update()
	{
		List<string> names = Names();
		if (!mActive || names.Count < 2 || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && rate <= mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= names.Count)
			{
				mIndex = 0;
				mActive = loop;
			}
			if (mActive)
			{
				UISprite sp = GetComponent<UISprite>();
				if (sp != null) sp.spriteName = names[mIndex];
			}
		}
	}
}
