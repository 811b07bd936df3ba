// Stand-in for the MoPub ads plugin: each call is logged and the banner's state kept; no ad is
// ever shown and no reward is ever granted.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitial_gameplay_end";
	public static string _interstitialOnExit = "interstitial_exit";
	public static string _interstitialOnSelectionId = "interstitial_selection";
	public static string _interstitialOnVideo = "reward_video";

	public static bool bannerShown;

	public static void initBanner (string adUnitId, MoPubAdPosition position) { Log("initBanner " + adUnitId + " " + position); }
	public static void loadAd (string adUnitId) { Log("loadAd " + adUnitId); }
	public static void showAd (string adUnitId) { Log("showAd " + adUnitId + ": no ad"); }
	public static void initializeRewardVideo (string adUnitId) { Log("initializeRewardVideo " + adUnitId); }
	public static void requestRewardVideo (string adUnitId) { Log("requestRewardVideo " + adUnitId); }
	public static void showRewardVideo (string adUnitId) { Log("showRewardVideo " + adUnitId + ": no video, no reward"); }

	public static void showBanner () {
		bannerShown = true;
		Log("showBanner");
	}

	public static void hideBanner () {
		bannerShown = false;
		Log("hideBanner");
	}

	static void Log (string call) { Debug.Log("MoPub " + call); }
}
