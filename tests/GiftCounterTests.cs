// GiftCounter: the free gift after enough finished runs, the prize machine at 999 coins.
using Xunit;

/// <summary>
/// The gift threshold is pinned from both sides. At a counter of 4, CheckGift is false and no
/// notification is scheduled. At 5, both change, so 5 is the first count that offers the gift.
/// </summary>
public class GiftCounterTests
{
	[Fact]
	public void GiftWaitsFromTheFifthFinishedRunAndIsThenScheduled()
	{
		Fresh.Start();
		Settings.SetGiftPlayCounter(4);
		Assert.False(GiftCounter.CheckGift());
		Assert.DoesNotContain("Notification Gift scheduled", Fresh.Log(GiftCounter.ScheduleNotification));

		Settings.SetGiftPlayCounter(5);
		Assert.True(GiftCounter.CheckGift());
		Assert.Contains("Notification Gift scheduled", Fresh.Log(GiftCounter.ScheduleNotification));
	}

	[Fact]
	public void PrizeMachineOpensAt999CoinsCountingPendingOnes()
	{
		Fresh.Start();
		// The true flag puts 998 coins in the store at once, and the next call adds 1 pending
		// coin. The machine must open on the 999 total, so pending coins count toward the
		// threshold.
		Settings.AddCoin(998, true);
		Assert.False(GiftCounter.CheckWinnerHippo());

		Settings.AddCoin(1);
		Assert.True(GiftCounter.CheckWinnerHippo());
	}
}
