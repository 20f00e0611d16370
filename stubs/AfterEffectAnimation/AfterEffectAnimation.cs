// Stand-in for the After Effects animation player (AfterEffectAnimation): plays a clip of frames over
// simulated time and dispatches "animation_complete" at its end unless it loops.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AfterEffectAnimation : MonoBehaviour
{
	/// <summary>The clip: totalFrames frames at frameRate a second (length totalFrames / frameRate).</summary>
	public int totalFrames = 30;
	public float frameRate = 30f;
	/// <summary>A looping clip starts again at its end and never completes.</summary>
	public bool Loop;

	float mTime;
	bool mPlaying;
	// Listeners belong to this instance: a copy made by Instantiate starts with none.
	Dictionary<string, List<Action>> mListeners;
	int mListenersOwner;

	/// <summary>The clip's length in seconds.</summary>
	public float length { get { return frameRate > 0f ? totalFrames / frameRate : 0f; } }

	public bool isPlaying { get { return mPlaying; } }

	public void addEventListener(string eventName, Action handler)
	{
		if (mListeners == null || mListenersOwner != GetInstanceID())
		{
			mListeners = new Dictionary<string, List<Action>>();
			mListenersOwner = GetInstanceID();
		}
		List<Action> list;
		if (!mListeners.TryGetValue(eventName, out list)) mListeners[eventName] = list = new List<Action>();
		if (!list.Contains(handler)) list.Add(handler);
	}

	/// <summary>Plays on from the current frame (from the start after the end was reached).</summary>
	public void Play()
	{
		if (mTime >= length) mTime = 0f;
		mPlaying = true;
	}

	public void GoToAndStop(int frame)
	{
		mPlaying = false;
		mTime = frameRate > 0f ? Mathf.Max(0, frame) / frameRate : 0f;
	}

	protected virtual void Update()
	{
		if (!mPlaying) return;
		mTime += Time.deltaTime;
		if (mTime < length) return;
		if (Loop)
		{
			mTime = length > 0f ? mTime % length : 0f;
			return;
		}
		mTime = length;
		mPlaying = false;
		dispatchEvent("animation_complete");
	}

	void dispatchEvent(string eventName)
	{
		List<Action> list;
		if (mListeners == null || mListenersOwner != GetInstanceID() || !mListeners.TryGetValue(eventName, out list)) return;
		foreach (Action a in list.ToArray()) a();
	}
}
