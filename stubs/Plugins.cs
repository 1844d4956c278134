// Stand-ins for the ad plug-in (Ads_Script, GoogleMobileAdsDemoScript) and the GameAnalytics
// Unity SDK. The ad stand-in prints each ad; a full-screen ad closes at once (RestartAds false,
// timeScale 1) and a rewarded video is played through (VideoDone(true)), unless GAME_REWARDED_VIDEO
// says there is "none" to show or that it "fails" to show.
// GameAnalytics logs each event.
using UnityEngine;

public class Ads_Script : MonoBehaviour
{
	public static Ads_Script current;
	public static bool RestartAds;

	void Awake() { current = this; }

	static string Video { get { return System.Environment.GetEnvironmentVariable("GAME_REWARDED_VIDEO"); } }

	public bool canShowRewardedVideoAd() { return Video != "none"; }

	public bool ShowRewardedVideoAd()
	{
		if (Video == "fails") return false;
		System.Console.WriteLine("Ad: rewarded video played through");
		GoogleMobileAdsDemoScript.Done(true);
		return true;
	}

	public void ShowFullScreenAd()
	{
		System.Console.WriteLine("Ad: full-screen ad shown and closed");
		RestartAds = false;
		Time.timeScale = 1;
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public delegate void VideoWatched(bool watched);
	public static event VideoWatched VideoDone;

	internal static void Done(bool watched) { if (VideoDone != null) VideoDone(watched); }
}

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			Debug.Log("GameAnalytics: progression " + progressionStatus + " " + progression01);
		}
	}
}
