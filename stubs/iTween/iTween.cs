// Stand-in for iTween: moves, scales and rotates an object to a target over simulated time, then
// sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeInOutSine, easeOutBack, easeOutExpo }

	string mType;
	Hashtable mArgs;
	float mTime = 1f;
	float mDelay;
	float mElapsed;
	bool mLocal;
	EaseType mEase = EaseType.easeOutExpo;
	bool mBegun;
	bool mDone;
	Vector3 mFrom;
	Vector3 mTo;

	/// <summary>"move", "scale" or "rotate".</summary>
	public string type { get { return mType; } }

	/// <summary>True until the tween has reached its end or was stopped.</summary>
	public bool isRunning { get { return !mDone; } }

	/// <summary>A table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Keys: position (Vector3 or Transform) or x/y/z, islocal, time, delay, easetype,
	/// oncomplete, oncompletetarget, oncompleteparams.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	/// <summary>Keys: scale (Vector3 or Transform) or x/y/z, time, delay, easetype, oncomplete...</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	/// <summary>Keys: rotation (Vector3 of Euler angles or Transform) or x/y/z, islocal, time, delay,
	/// easetype, oncomplete...</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	/// <summary>Stops every tween on target at once, without their oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		if (target == null) return;
		if (args == null) args = Hash();
		// A new tween of one kind replaces the one of that kind already running on the object.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.mType == type) old.Dispose();
		iTween t = target.AddComponent<iTween>();
		t.mType = type;
		t.mArgs = args;
		if (args.Contains("time")) t.mTime = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.mDelay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) t.mLocal = Convert.ToBoolean(args["islocal"]);
		if (args.Contains("easetype"))
		{
			object e = args["easetype"];
			EaseType ease;
			if (e is EaseType) t.mEase = (EaseType)e;
			else if (e != null && Enum.TryParse(e.ToString(), true, out ease)) t.mEase = ease;
		}
	}

	void Dispose()
	{
		if (mDone) return;
		mDone = true;
		Destroy(this);
	}

	protected virtual void Update()
	{
		if (mDone) return;
		mElapsed += Time.deltaTime;
		if (mElapsed < mDelay) return;
		if (!mBegun)
		{
			mBegun = true;
			mFrom = Current();
			mTo = Target(mFrom);
		}
		float t = mTime <= 0f ? 1f : Mathf.Clamp01((mElapsed - mDelay) / mTime);
		if (t >= 1f)
		{
			Apply(mTo);
			mDone = true;
			CallBack();
			Destroy(this);
			return;
		}
		float f = Ease(t);
		if (mType == "rotate")
			Apply(new Vector3(Clerp(mFrom.x, mTo.x, f), Clerp(mFrom.y, mTo.y, f), Clerp(mFrom.z, mTo.z, f)));
		else
			Apply(mFrom + (mTo - mFrom) * f);
	}

	Vector3 Current()
	{
		Transform tr = transform;
		if (mType == "scale") return tr.localScale;
		if (mType == "rotate") return mLocal ? tr.localEulerAngles : tr.eulerAngles;
		return mLocal ? tr.localPosition : tr.position;
	}

	void Apply(Vector3 v)
	{
		Transform tr = transform;
		if (mType == "scale") tr.localScale = v;
		else if (mType == "rotate")
		{
			if (mLocal) tr.localEulerAngles = v;
			else tr.eulerAngles = v;
		}
		else if (mLocal) tr.localPosition = v;
		else tr.position = v;
	}

	Vector3 Target(Vector3 from)
	{
		string whole = mType == "move" ? "position" : mType == "scale" ? "scale" : "rotation";
		Vector3 to = from;
		if (mArgs.Contains(whole))
		{
			object v = mArgs[whole];
			Transform tr = v as Transform;
			if (tr != null)
				to = mType == "scale" ? tr.localScale : mType == "rotate" ? (mLocal ? tr.localEulerAngles : tr.eulerAngles) : (mLocal ? tr.localPosition : tr.position);
			else if (v is Vector3) to = (Vector3)v;
			else if (v is Vector2) { Vector2 v2 = (Vector2)v; to = new Vector3(v2.x, v2.y, from.z); }
		}
		if (mArgs.Contains("x")) to.x = Convert.ToSingle(mArgs["x"]);
		if (mArgs.Contains("y")) to.y = Convert.ToSingle(mArgs["y"]);
		if (mArgs.Contains("z")) to.z = Convert.ToSingle(mArgs["z"]);
		return to;
	}

	void CallBack()
	{
		if (!mArgs.Contains("oncomplete")) return;
		string method = mArgs["oncomplete"] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = mArgs["oncompletetarget"] as GameObject;
		if (receiver == null) receiver = gameObject;
		receiver.SendMessage(method, mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		switch (mEase)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeOutBack:
				{
					const float s = 1.70158f;
					float u = t - 1f;
					return u * u * ((s + 1f) * u + s) + 1f;
				}
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	/// <summary>Angle interpolation the short way round.</summary>
	static float Clerp(float start, float end, float f)
	{
		float d = end - start + 180f;
		float diff = d - Mathf.Floor(d / 360f) * 360f - 180f;
		return start + diff * f;
	}
}
