using UnityEngine;

namespace Screw
{
	/// <summary>
	/// The game's ad layer over the ad network: the banner, an interstitial every
	/// Ads.InterstitialFrenquency game overs, and the rewarded video that pays
	/// Settings.CurrentVideoReward coins.
	/// </summary>
	public class Heyzap
	{
		static int interstitialCounter = 0;
		// Game overs since the last completed video; the video is offered only after one, so a
		// single game-over screen cannot be watched for coins twice.
		static int incentivizedCounter = 0;

		public static void Start()
		{
			AdNetwork.Start();
		}

		public static void ShowBanner()
		{
			AdNetwork.ShowBanner();
		}

		public static void SetBannerVisibility(bool visible)
		{
			if (visible)
			{
				AdNetwork.ShowBanner();
			}
			else
			{
				AdNetwork.HideBanner();
			}
		}

		public static bool IsIncentivizedAvailable()
		{
			return incentivizedCounter > 0 && AdNetwork.IsRewardedVideoReady();
		}

		public static void ShowIncentivized()
		{
			AdNetwork.ShowRewardedVideo(OnIncentivizedFinished);
		}

		static void OnIncentivizedFinished(bool completed)
		{
			if (completed)
			{
				incentivizedCounter = 0;
				int reward = Settings.CurrentVideoReward;
				Settings.AddCoin(reward, true);
				EventManager.TriggerEvent("COIN_REWARDED", new CoinRewardedEventParams(reward));
			}
		}

		public static void IncreaseIncentivizedCounter()
		{
			incentivizedCounter++;
		}

		public static void CountAndShowInterstitial()
		{
			interstitialCounter++;
			if (interstitialCounter % Ads.InterstitialFrenquency == 0)
			{
				AdNetwork.ShowInterstitial();
			}
		}
	}
}
