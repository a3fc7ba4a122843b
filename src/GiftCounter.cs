/// <summary>
/// When the free gift and the prize machine are on offer.
/// </summary>
public class GiftCounter
{
	// Finished runs (Settings' gift play counter) before a free gift waits.
	const int GiftPlayCount = 5;
	// How long after leaving the game the phone reminds of a waiting gift.
	const int NotificationDelaySeconds = 4 * 60 * 60;

	public static bool CheckGift()
	{
		return Settings.GetGiftPlayCounter() >= GiftPlayCount;
	}

	/// <summary>
	/// Enough coins for a spin of the prize machine.
	/// </summary>
	public static bool CheckWinnerHippo()
	{
		return Settings.GetCoin() >= HippoSource.UnlockCost;
	}

	/// <summary>
	/// A waiting gift becomes a local notification; Bootstrap clears it when the game comes back.
	/// </summary>
	public static void ScheduleNotification()
	{
		if (CheckGift())
		{
			Notifications.Schedule(Notifications.NotificationId.Gift, "Your free gift is waiting!", NotificationDelaySeconds);
		}
	}
}
