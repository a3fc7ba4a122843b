// Stand-in for the ad network's SDK that Screw.Heyzap drives: a banner, interstitials and rewarded
// videos. Nothing is drawn; what would be shown is logged. A rewarded video is always ready and
// watched to the end, unless the environment variable ADS_NO_FILL=1 says the network has no fill.
using System;
using UnityEngine;

public static class AdNetwork
{
	static bool started;
	static bool bannerShown;

	public static void Start()
	{
		if (!started)
		{
			started = true;
			Debug.Log("Ads: network started");
		}
	}

	public static void ShowBanner()
	{
		if (!bannerShown)
		{
			bannerShown = true;
			Debug.Log("Ads: banner shown");
		}
	}

	public static void HideBanner()
	{
		if (bannerShown)
		{
			bannerShown = false;
			Debug.Log("Ads: banner hidden");
		}
	}

	public static void ShowInterstitial()
	{
		Debug.Log("Ads: interstitial shown");
	}

	public static bool IsRewardedVideoReady()
	{
		return started && Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
	}

	/// <summary>Shows a rewarded video; onFinished is told whether it was watched to the end.</summary>
	public static void ShowRewardedVideo(Action<bool> onFinished)
	{
		if (!IsRewardedVideoReady())
		{
			Debug.Log("Ads: no rewarded video to show");
			onFinished(false);
			return;
		}
		Debug.Log("Ads: rewarded video shown");
		onFinished(true);
	}
}
