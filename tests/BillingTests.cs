// Billing over the store: a purchase is framed by PURCHASE_START and PURCHASE_FINISH; only a paid
// answer changes anything.
using System.Collections.Generic;
using Soomla.Store;
using Xunit;

public class BillingTests
{
	/// <summary>
	/// Subscribes to the three purchase events and returns the log they append to in firing order.
	/// A CoinRewardedEventParams payload adds its coin count, as in "COIN_BOUGHT 2500".
	/// </summary>
	static List<string> Record()
	{
		List<string> seen = new List<string>();
		foreach (string name in new[] { "PURCHASE_START", "PURCHASE_FINISH", "COIN_BOUGHT" })
			EventManager.StartListening(name, p => seen.Add(p is CoinRewardedEventParams ? name + " " + ((CoinRewardedEventParams)p).rewardedCoin : name));
		return seen;
	}

	[Fact]
	public void UnpaidPurchaseLeavesAdsOnAndCoinsUnchanged()
	{
		Fresh.Start();
		List<string> seen = Record();

		// Each unpaid purchase still fires its start and finish events, so the log ends with two
		// pairs and no COIN_BOUGHT.
		Billing.BuyRemoveAds();
		Billing.BuyPackage1();

		Assert.True(Billing.ShouldShowAds());
		Assert.Equal(0, Settings.GetCoin());
		Assert.Equal(new[] { "PURCHASE_START", "PURCHASE_FINISH", "PURCHASE_START", "PURCHASE_FINISH" }, seen);
	}

	[Fact]
	public void PaidPackGivesItsCoinsAndAnnouncesThem()
	{
		Fresh.Start();
		List<string> seen = Record();
		// From here on, the store answers purchases as paid.
		StoreInventory.PurchasesPaid = true;

		Billing.BuyPackage2();

		Assert.Equal(2500, Settings.GetCoin());
		// COIN_BOUGHT fires between start and finish, so the coins are announced before the
		// purchase is closed.
		Assert.Equal(new[] { "PURCHASE_START", "COIN_BOUGHT 2500", "PURCHASE_FINISH" }, seen);
		// Buying coins leaves ads on; only the remove-ads purchase turns them off.
		Assert.True(Billing.ShouldShowAds());
	}

	[Fact]
	public void PaidRemoveAdsTurnsAdsOff()
	{
		Fresh.Start();
		List<string> seen = Record();
		StoreInventory.PurchasesPaid = true;

		Billing.BuyRemoveAds();

		Assert.False(Billing.ShouldShowAds());
		Assert.Equal(0, Settings.GetCoin());
		Assert.Equal(new[] { "PURCHASE_START", "PURCHASE_FINISH" }, seen);
	}
}
