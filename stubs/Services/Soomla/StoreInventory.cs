// Stand-in for the in-app store's inventory (Soomla.Store): giving items and buying them. A purchase
// asks the phone's payment service; here it is never paid unless a test sets PurchasesPaid.
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		/// <summary>The payment service's answer. Only a test's own call may set it.</summary>
		public static bool PurchasesPaid = false;

		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Give(amount);
		}

		/// <summary>Asks for payment; a paid purchase gives one of the item. Returns whether it was paid.</summary>
		public static bool BuyItem(string itemId)
		{
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			Debug.Log("Store: purchase " + itemId + (PurchasesPaid ? " paid" : " not paid"));
			if (PurchasesPaid)
				item.Give(1);
			return PurchasesPaid;
		}
	}
}
