// Stand-in for the in-app store (Soomla.Store): a bought pack of currency. Giving a pack gives its
// amount of the currency; the pack itself keeps no balance.
namespace Soomla.Store
{
	public class CurrencyPack : PurchasableVirtualItem
	{
		public readonly string CurrencyItemId;
		public readonly int Amount;

		public CurrencyPack(string itemId, string currencyItemId, int amount) : base(itemId)
		{
			CurrencyItemId = currencyItemId;
			Amount = amount;
		}

		public override int GetBalance()
		{
			return 0;
		}

		public override int Give(int amount, bool notify = true)
		{
			StoreInfo.GetItemByItemId(CurrencyItemId).Give(Amount * amount, notify);
			return 0;
		}

		public override int Take(int amount, bool notify = true)
		{
			StoreInfo.GetItemByItemId(CurrencyItemId).Take(Amount * amount, notify);
			return 0;
		}
	}
}
