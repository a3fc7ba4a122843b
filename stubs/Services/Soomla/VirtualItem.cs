// Stand-in for the in-app store's inventory (Soomla.Store): an item of the store and its balance,
// kept in PlayerPrefs as a real store keeps it in its own storage on the phone.
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualItem
	{
		public readonly string ItemId;

		public VirtualItem(string itemId)
		{
			ItemId = itemId;
		}

		string BalanceKey
		{
			get { return "store.balance." + ItemId; }
		}

		public virtual int GetBalance()
		{
			return PlayerPrefs.GetInt(BalanceKey, 0);
		}

		/// <summary>Adds to the balance and returns the new one; notify logs the change.</summary>
		public virtual int Give(int amount, bool notify = true)
		{
			return SetBalance(GetBalance() + amount, notify);
		}

		public virtual int Take(int amount, bool notify = true)
		{
			return SetBalance(GetBalance() - amount, notify);
		}

		int SetBalance(int balance, bool notify)
		{
			PlayerPrefs.SetInt(BalanceKey, balance);
			PlayerPrefs.Save();
			if (notify)
				Debug.Log("Store: " + ItemId + " balance " + balance);
			return balance;
		}
	}
}
