/*
 * Gives static access to saved player data. High score, play and gift counters, video reward and
 * active character live in PlayerPrefs; coins and characters live in the Soomla store. Coin
 * changes collect in pendingCoin and reach the store balance only when Save runs, but GetCoin
 * already counts them.
 */
using UnityEngine;
using System;
using Soomla.Store;

public class Settings
{
	public static int GetHightScore() {
		// Returns 0 until a score has been stored.
		return PlayerPrefs.GetInt ("_HIGHT_SCORE_");
	}

	public static bool UpdateHightScore(int score) {
		int hightScore = GetHightScore ();
		// Only a strictly higher score is written, and the return tells the caller a new record
		// was set.
		if (hightScore < score) {
			PlayerPrefs.SetInt ("_HIGHT_SCORE_", score);
			return true;
		}
		return false;
	}

	private static int pendingCoin = 0;
	public static int GetCoin() {
		return (int) StoreInfo.GetItemByItemId ("currency_coins").GetBalance () + pendingCoin;
	}

	public static void AddCoin(int coins, bool save = false) {
		pendingCoin += coins;
		if (save) {
			Save ();
		}
	}

	public static void SpendCoin(int coins, bool save = false) {
		pendingCoin -= coins;
		if (save) {
			Save ();
		}
	}

	// So lan choi game
	public static int GetPlayCounter() {
		return PlayerPrefs.GetInt ("_PLAY_COUNTER_");
	}

	public static void IncreasePlayCounter() {
		PlayerPrefs.SetInt ("_PLAY_COUNTER_", GetPlayCounter() + 1);
	}

	public static int GetGiftPlayCounter() {
		return PlayerPrefs.GetInt ("_GIFT_PLAY_COUNTER_", 0);
	}

	public static void SetGiftPlayCounter(int value) {
		PlayerPrefs.SetInt ("_GIFT_PLAY_COUNTER_", value);
	}

	public static int CurrentVideoReward {
		get {
			// so tien nhan duoc khi xem video
			return PlayerPrefs.GetInt ("_VIDEO_REWARD_", 350);
		}
		set {
			PlayerPrefs.SetInt ("_VIDEO_REWARD_", value);
		}
	}

	// Active Character
	public static string GetActiveCharacter() {
		String id = PlayerPrefs.GetString ("_ACTIVE_CHARACTER_", null);
		// A missing or empty stored id falls back to the default hero.
		if (id == null || id.Length == 0) {
			return "DEF-HERO";
		}
		return id;
	}

	public static void SetActiveCharacter(string id) {
		PlayerPrefs.SetString ("_ACTIVE_CHARACTER_", id);
	}

	public static bool UnlockCharacter(Character c) {
		int coin = GetCoin ();
		PurchasableVirtualItem item = (PurchasableVirtualItem) StoreInfo.GetItemByItemId (c.ID);
		// An owned character costs nothing and returns true. Otherwise 999 coins are needed, and
		// the spend is saved at once.
		if (item.GetBalance () == 0) {
			if (coin >= 999) {
				item.Give (1);
				SpendCoin (999, true);
				return true;
			} else {
				Debug.Log ("Not enough fund to buy " + c.ID);
				return false;
			}
		}
		return true;
	}

	public static void GiveCharacter(Character c) {
		StoreInventory.GiveItem (c.ID, 1);	
		c.unlocked = true;
	}

	public static bool IsCharacterUnlocked(string ID) {
		try {
			// The default hero counts as unlocked without a store entry, and a lookup that throws
			// gives false.
			return string.Compare(ID, "DEF-HERO") == 0 || StoreInfo.GetItemByItemId (ID).GetBalance () > 0;
		} catch (Exception) {
			Debug.Log ("Item " + ID + " not found");
		}
		return false;
	}

	public static void Save() {
		// A positive total is given and a negative one taken, then pending clears so nothing is
		// applied twice.
		if (pendingCoin > 0) {
			StoreInfo.GetItemByItemId ("currency_coins").Give (pendingCoin, false);
		} else if (pendingCoin < 0) {
			StoreInfo.GetItemByItemId ("currency_coins").Take (-pendingCoin, false);
		}
		pendingCoin = 0;
	}
}
