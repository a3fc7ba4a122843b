// Stand-in for the in-app store's catalogue (Soomla.Store): the items the game defines, by id.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreInfo
	{
		static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		/// <summary>Replaces the catalogue with the given items.</summary>
		public static void SetItems(IEnumerable<VirtualItem> catalogue)
		{
			items.Clear();
			foreach (VirtualItem item in catalogue)
				items[item.ItemId] = item;
		}

		/// <summary>Throws for an id the catalogue does not hold.</summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (!items.TryGetValue(itemId, out item))
				throw new KeyNotFoundException("Store: no item with id " + itemId);
			return item;
		}
	}
}
