using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// In-app purchases over the store: the coin currency, remove-ads, three coin packs and one item
/// per hero. A purchase shows the waiting panel (PURCHASE_START) until the store answers
/// (PURCHASE_FINISH).
/// </summary>
public class Billing
{
	public const string CoinsId = "currency_coins";
	public const string RemoveAdsId = "remove_ads";
	public const string Package1Id = "coin_pack_1";
	public const string Package2Id = "coin_pack_2";
	public const string Package3Id = "coin_pack_3";

	public static void Initialize()
	{
		List<VirtualItem> items = new List<VirtualItem>();
		items.Add(new VirtualItem(CoinsId));
		items.Add(new PurchasableVirtualItem(RemoveAdsId));
		items.Add(new CurrencyPack(Package1Id, CoinsId, 1000));
		items.Add(new CurrencyPack(Package2Id, CoinsId, 2500));
		items.Add(new CurrencyPack(Package3Id, CoinsId, 5000));
		// Heroes are bought with coins (Settings.UnlockCharacter), not with money.
		foreach (GameObject hippo in HippoSource.Instance.hippos)
		{
			items.Add(new PurchasableVirtualItem(hippo.GetComponent<Character>().ID));
		}
		StoreInfo.SetItems(items);
	}

	public static bool ShouldShowAds()
	{
		return StoreInfo.GetItemByItemId(RemoveAdsId).GetBalance() == 0;
	}

	public static void BuyRemoveAds()
	{
		Buy(RemoveAdsId);
	}

	public static void BuyPackage1()
	{
		Buy(Package1Id);
	}

	public static void BuyPackage2()
	{
		Buy(Package2Id);
	}

	public static void BuyPackage3()
	{
		Buy(Package3Id);
	}

	/// <summary>
	/// The store gives a paid item itself. Paid remove-ads takes the banner down at once; a paid
	/// coin pack is announced with COIN_BOUGHT so the menu shows the bonus.
	/// </summary>
	static void Buy(string itemId)
	{
		EventManager.TriggerEvent("PURCHASE_START", new EventManager.EventParams());
		bool paid = StoreInventory.BuyItem(itemId);
		CurrencyPack pack = StoreInfo.GetItemByItemId(itemId) as CurrencyPack;
		if (paid && itemId == RemoveAdsId)
		{
			Screw.Heyzap.SetBannerVisibility(false);
		}
		else if (paid && pack != null)
		{
			EventManager.TriggerEvent("COIN_BOUGHT", new CoinRewardedEventParams(pack.Amount));
		}
		EventManager.TriggerEvent("PURCHASE_FINISH", new EventManager.EventParams());
	}
}
