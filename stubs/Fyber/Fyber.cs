// Stand-in for the Fyber ads plug-in (com.fyber.unity.plugin): a rewarded video "plays" for
// Fyber.RewardedVideoSeconds of simulated time and then reports through FyberCallback.AdFinished that it was
// watched (AdStatus.OK, message CLOSE_FINISHED); interstitials are only noted. No network.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.fyber.unity.plugin
{
	public enum AdFormat
	{
		REWARDED_VIDEO,
		INTERSTITIAL,
		BANNER
	}

	public enum AdStatus
	{
		OK,
		Error
	}

	public class RequestError
	{
		public string Description { get; private set; }

		public RequestError(string description)
		{
			Description = description;
		}
	}

	public class AdResult
	{
		public const string CloseFinished = "CLOSE_FINISHED";
		public const string CloseAborted = "CLOSE_ABORTED";

		public AdFormat AdFormat { get; internal set; }
		public AdStatus Status { get; internal set; }
		/// <summary>CLOSE_FINISHED when the video was watched to the end, CLOSE_ABORTED when it was closed before.</summary>
		public string Message { get; internal set; }
		public string PlacementId { get; internal set; }
	}

	/// <summary>An ad ready to be shown (from a requester's Request).</summary>
	public class Ad
	{
		public AdFormat AdFormat { get; internal set; }
		public string PlacementId { get; internal set; }
		public bool IsPlaying { get; internal set; }
		public bool IsFinished { get { return Result != null; } }
		/// <summary>Null until the ad has finished.</summary>
		public AdResult Result { get; internal set; }

		/// <summary>Shows the ad. A rewarded video finishes after Fyber.RewardedVideoSeconds of game time.</summary>
		public void Start()
		{
			if (IsPlaying || IsFinished)
				return;
			IsPlaying = true;
			Fyber.Note("Start " + AdFormat + (string.IsNullOrEmpty(PlacementId) ? "" : " " + PlacementId));
			FyberCallback.RaiseAdStarted(this);
			if (AdFormat == AdFormat.REWARDED_VIDEO)
			{
				GameObject go = new GameObject("FyberRewardedVideo");
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.AddComponent<FyberVideoPlayer>().Play(this);
			}
			else
			{
				Finish(AdResult.CloseFinished);
			}
		}

		/// <summary>Closes a playing ad before its end (reported as CLOSE_ABORTED).</summary>
		public void Close()
		{
			if (IsPlaying)
				Finish(AdResult.CloseAborted);
		}

		internal void Finish(string message)
		{
			if (IsFinished)
				return;
			IsPlaying = false;
			Result = new AdResult { AdFormat = AdFormat, Status = AdStatus.OK, Message = message, PlacementId = PlacementId };
			Fyber.Note("Finished " + AdFormat + " " + message);
			FyberCallback.RaiseAdFinished(Result);
		}
	}

	/// <summary>The events of the plug-in. Each is raised at once, except AdFinished of a rewarded video.</summary>
	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;
		public static event Action<Ad> AdStarted;
		public static event Action<AdResult> AdFinished;

		internal static void RaiseAdAvailable(Ad ad) { if (AdAvailable != null) AdAvailable(ad); }
		internal static void RaiseAdNotAvailable(AdFormat f) { if (AdNotAvailable != null) AdNotAvailable(f); }
		internal static void RaiseRequestFail(RequestError e) { if (RequestFail != null) RequestFail(e); }
		internal static void RaiseAdStarted(Ad ad) { if (AdStarted != null) AdStarted(ad); }
		internal static void RaiseAdFinished(AdResult r) { if (AdFinished != null) AdFinished(r); }
	}

	public static class Fyber
	{
		/// <summary>How long a rewarded video plays, in seconds of game time.</summary>
		public static float RewardedVideoSeconds = 5f;
		/// <summary>Whether a request finds a video (tests may set it false).</summary>
		public static bool VideoAvailable = true;
		/// <summary>Every call noted, oldest first.</summary>
		public static readonly List<string> Calls = new List<string>();

		public static bool IsStarted { get; private set; }
		public static string AppId { get; private set; }
		public static string UserId { get; private set; }

		public static void Start(string appId, string userId = null, string securityToken = null)
		{
			AppId = appId;
			UserId = userId ?? Stubs.Settings.User;
			IsStarted = true;
			Note("Start " + appId);
		}

		internal static void Note(string call)
		{
			Calls.Add(call);
			Debug.Log("Fyber: " + call);
		}

		internal static Ad Request(AdFormat format, string placementId, bool available)
		{
			Note("Request " + format + (string.IsNullOrEmpty(placementId) ? "" : " " + placementId));
			if (!available)
			{
				FyberCallback.RaiseAdNotAvailable(format);
				return null;
			}
			Ad ad = new Ad { AdFormat = format, PlacementId = placementId };
			FyberCallback.RaiseAdAvailable(ad);
			return ad;
		}
	}

	public class RewardedVideoRequester
	{
		string placementId;

		public static RewardedVideoRequester Create()
		{
			return new RewardedVideoRequester();
		}

		public RewardedVideoRequester WithPlacementId(string id)
		{
			placementId = id;
			return this;
		}

		public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
		{
			return this;
		}

		/// <summary>Raises AdAvailable (and returns the ad) or AdNotAvailable (and returns null).</summary>
		public Ad Request()
		{
			return Fyber.Request(AdFormat.REWARDED_VIDEO, placementId, Fyber.VideoAvailable);
		}
	}

	public class InterstitialRequester
	{
		string placementId;

		public static InterstitialRequester Create()
		{
			return new InterstitialRequester();
		}

		public InterstitialRequester WithPlacementId(string id)
		{
			placementId = id;
			return this;
		}

		public Ad Request()
		{
			return Fyber.Request(AdFormat.INTERSTITIAL, placementId, true);
		}
	}

	/// <summary>Plays a rewarded video on the simulated clock (kept across scene loads).</summary>
	public class FyberVideoPlayer : MonoBehaviour
	{
		Ad ad;

		public void Play(Ad playing)
		{
			ad = playing;
			StartCoroutine(Run());
		}

		IEnumerator Run()
		{
			yield return new WaitForSeconds(Fyber.RewardedVideoSeconds);
			if (ad != null)
				ad.Finish(AdResult.CloseFinished);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
