// Stand-in for Unity Ads (UnityEngine.Advertisements) and the AdColony SDK: a video is always ready,
// and shown, it finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }
		public static void Show() { Show("video", null); }

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Print("ads: " + placementId + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { }
	public static bool IsVideoAvailable(string zoneId) { return true; }

	public static void ShowVideoAd(string zoneId)
	{
		UnityEngine.Engine.Print("adcolony: " + zoneId + " shown");
		if (OnVideoFinished != null) OnVideoFinished(true);
	}
}
