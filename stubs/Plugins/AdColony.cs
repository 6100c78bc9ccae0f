// Stand-in for the AdColony video-ads SDK: ads are not rebuilt, no video is ever available.
using UnityEngine;

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool adShown);
	public static VideoFinishedDelegate OnVideoFinished;
	public static string configured;
	public static void Configure(string appVersion, string appId, params string[] zoneIds) { configured = appId; }
	public static bool IsVideoAvailable(string zoneId) { return false; }
	public static bool ShowVideoAd(string zoneId) { if (OnVideoFinished != null) OnVideoFinished(false); return false; }
}
