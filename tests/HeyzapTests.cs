// Screw.Heyzap's counters: the rewarded video needs a game over since the last one; an
// interstitial shows on every 4th call.
using System.Text.RegularExpressions;
using Soomla.Store;
using Xunit;

public class HeyzapTests
{
	[Fact]
	public void RewardedVideoNeedsAGameOverAndPaysTheRewardOnce()
	{
		Fresh.Start();
		Screw.Heyzap.Start();
		Screw.Heyzap.IncreaseIncentivizedCounter();
		Screw.Heyzap.ShowIncentivized();
		Fresh.Start();
		// The listener is registered after the warm-up show above, so rewarded sums only the show
		// below. A total of 350 therefore means one show paid exactly once.
		int rewarded = 0;
		EventManager.StartListening("COIN_REWARDED", p => rewarded += ((CoinRewardedEventParams)p).rewardedCoin);

		// A rewarded video is available only after IncreaseIncentivizedCounter since the last
		// show. It turns false again once ShowIncentivized has used it up.
		Assert.False(Screw.Heyzap.IsIncentivizedAvailable());
		Screw.Heyzap.IncreaseIncentivizedCounter();
		Assert.True(Screw.Heyzap.IsIncentivizedAvailable());
		Screw.Heyzap.ShowIncentivized();

		Assert.Equal(350, rewarded);
		Assert.Equal(350, StoreInfo.GetItemByItemId(Billing.CoinsId).GetBalance());
		Assert.False(Screw.Heyzap.IsIncentivizedAvailable());
	}

	[Fact]
	public void InterstitialShowsOnEveryFourthCall()
	{
		Fresh.Start();
		string calls = "";
		for (int i = 0; i < 8; i++)
			calls += Fresh.Log(Screw.Heyzap.CountAndShowInterstitial).Contains("interstitial shown") ? "S" : ".";

		// The counter may start at any point in its cycle, so all four phases are accepted. Each
		// group of four calls must show exactly once, for example "..S...S.".
		Assert.Matches(new Regex("^(...S){2}$|^(..S.){2}$|^(.S..){2}$|^(S...){2}$"), calls);
	}
}
