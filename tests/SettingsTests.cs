// Settings: coins pending until Save, heroes unlocked for 999 coins, the best score.
using System;
using Soomla.Store;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// This is the balance the store holds, unlike Settings.GetCoin, which also counts pending
	/// coins.
	/// </summary>
	static int StoredCoins()
	{
		return StoreInfo.GetItemByItemId(Billing.CoinsId).GetBalance();
	}

	static Character LockedHero()
	{
		// This returns the first hero whose ID is not DefaultCharacterID, which the tests expect
		// to be locked after Fresh.Start.
		return Array.Find(HippoSource.Instance.characters, c => c.ID != HippoSource.DefaultCharacterID);
	}

	[Fact]
	public void AddedCoinsCountAtOnceAndReachTheStoreOnSave()
	{
		Fresh.Start();
		// Without the second argument the coins stay pending. GetCoin shows 120 at once, while the
		// store holds 0 until Save.
		Settings.AddCoin(120);

		Assert.Equal(120, Settings.GetCoin());
		Assert.Equal(0, StoredCoins());
		Settings.Save();
		Assert.Equal(120, StoredCoins());
		Assert.Equal(120, Settings.GetCoin());
	}

	[Fact]
	public void SpentCoinsAreTakenFromTheStoreOnSave()
	{
		Fresh.Start();
		// The true flag stores 100 at once, while the spend of 30 waits for Save. The store reads
		// 100 until then and 70 afterwards.
		Settings.AddCoin(100, true);
		Settings.SpendCoin(30);

		Assert.Equal(70, Settings.GetCoin());
		Assert.Equal(100, StoredCoins());
		Settings.Save();
		Assert.Equal(70, StoredCoins());
	}

	[Fact]
	public void UnlockAt999CountsPendingCoinsAndChargesAtOnce()
	{
		Fresh.Start();
		Character hero = LockedHero();
		// 500 stored plus 499 pending make exactly 999. The unlock must take all of it, store and
		// pending alike, at once and without a Save.
		Settings.AddCoin(500, true);
		Settings.AddCoin(499);

		Assert.True(Settings.UnlockCharacter(hero));
		Assert.True(Settings.IsCharacterUnlocked(hero.ID));
		Assert.Equal(0, StoredCoins());
		Assert.Equal(0, Settings.GetCoin());
	}

	[Fact]
	public void UnlockWithoutEnoughCoinsChargesNothingAndStaysLocked()
	{
		Fresh.Start();
		Character hero = LockedHero();
		// 998 is one coin short, so the unlock must fail and charge nothing.
		Settings.AddCoin(998, true);

		Assert.False(Settings.UnlockCharacter(hero));
		Assert.False(Settings.IsCharacterUnlocked(hero.ID));
		Assert.Equal(998, Settings.GetCoin());
	}

	[Fact]
	public void UnlockOfAnOwnedHeroChargesNothing()
	{
		Fresh.Start();
		Character hero = LockedHero();
		// For a hero already owned, UnlockCharacter still returns true, and all 999 coins must
		// stay.
		Settings.GiveCharacter(hero);
		Settings.AddCoin(999, true);

		Assert.True(Settings.UnlockCharacter(hero));
		Assert.Equal(999, Settings.GetCoin());
	}

	[Fact]
	public void BestScoreKeepsOnlyAStrictlyHigherScore()
	{
		Fresh.Start();

		// A score equal to the best, 10 again, or lower must return false and change nothing. Only
		// 11 replaces it.
		Assert.True(Settings.UpdateHightScore(10));
		Assert.False(Settings.UpdateHightScore(10));
		Assert.False(Settings.UpdateHightScore(9));
		Assert.Equal(10, Settings.GetHightScore());
		Assert.True(Settings.UpdateHightScore(11));
		Assert.Equal(11, Settings.GetHightScore());
	}
}
