/*
 * Wraps the game's ad calls in static methods: Start runs Screw.Heyzap.Start at most once per
 * process, and the incentivized methods pass straight through to Screw.Heyzap.
 */
using System;
using Screw;
using UnityEngine;

public class Ads
{
	#region ADMOB
	public const string ADMOB_BANNER_ID = "";
	public const string ADMOB_INTERSTITIAL_ID = "";
	
	public const int InterstitialFrenquency = 4; // interstitial show every Nth new game
	
	static int counter;
	
	#endregion

	/// <summary>
	/// Set after the first Start call and never cleared, so later Start calls do nothing.
	/// </summary>
	static bool _initialized = false;

	public static void Start ()
	{
		if (!_initialized)
		{
			Screw.Heyzap.Start();

			if (Billing.ShouldShowAds())
			{
			}
			
			_initialized = true;
		}
	}

	private static void ShowBannerAd ()
	{

	}

	private static void RemoveBannerAd()
	{

	}
	
	private static void CountAndShowInterstitial()
	{

	}
	
	private static void LoadInterstitial()
	{
		
	}
	
	private static void ShowAndLoadNewInterstitial()
	{

	}

	private static void LoadIncentivized ()
	{

	}

	public static void ShowIncentivized()
	{
		Screw.Heyzap.ShowIncentivized();
	}
	
	public static bool IsIncentivizedAvailable()
	{
		return Screw.Heyzap.IsIncentivizedAvailable();
	}

	private static void OnInterstitialOpened(object sender, EventArgs args)
	{

	}
	
	private static void OnInterstitialClosed(object sender, EventArgs args)
	{

	}
}
