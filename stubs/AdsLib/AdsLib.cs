// Stand-in for the AdsLib ads plug-in (AdsLibManager, AdsLibBinding): interstitials are only noted in a public list.
using System.Collections.Generic;
using UnityEngine;

public static class AdsLibManager
{
	/// <summary>Every call, as "Method(caller)", oldest first.</summary>
	public static readonly List<string> Calls = new List<string>();

	public static void CacheInterstitial(string location)
	{
		Note("CacheInterstitial", location);
	}

	public static void ShowCachedInterstitial(string location)
	{
		Note("ShowCachedInterstitial", location);
	}

	internal static void Note(string method, string location)
	{
		string call = method + "(" + location + ")";
		Calls.Add(call);
		Debug.Log("AdsLib: " + call);
	}
}

public static class AdsLibBinding
{
	public static void ShowCachedInterstitial(string location)
	{
		AdsLibManager.Note("AdsLibBinding.ShowCachedInterstitial", location);
	}
}
