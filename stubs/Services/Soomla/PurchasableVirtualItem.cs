// Stand-in for the in-app store (Soomla.Store): an item that can be bought. Buying asks the phone's
// payment service, which here answers unpaid unless a test sets StoreInventory.PurchasesPaid.
namespace Soomla.Store
{
	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchasableVirtualItem(string itemId) : base(itemId)
		{
		}
	}
}
