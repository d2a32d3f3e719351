// Stand-in for the Soomla store (billing), which can't be had here: the market answers every purchase
// unpaid, unless a test's own call makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store {
	public interface IStoreAssets {
		NonConsumableItem[] GetNonConsumableItems ();
	}

	public class NonConsumableItem {
		public string Name, Description, ItemId;
		public NonConsumableItem (string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<NonConsumableItem> OnItemPurchased = delegate { };
	}

	public static class StoreInfo {
		internal static List<NonConsumableItem> items = new List<NonConsumableItem>();
		public static List<NonConsumableItem> GetNonConsumableItems () { return items.ToList(); }
	}

	public static class SoomlaStore {
		public static void Initialize (IStoreAssets assets) {
			StoreInfo.items = assets.GetNonConsumableItems().ToList();
			StoreEvents.OnSoomlaStoreInitialized();
		}
	}

	public static class StoreInventory {
		/// <summary>Only a test's own call sets it; the market then pays.</summary>
		internal static bool marketPays;
		public static void BuyItem (string itemId) {
			NonConsumableItem item = StoreInfo.items.Find(i => i.ItemId == itemId);
			if(item == null){
				throw new ArgumentException("no item with id " + itemId);
			}
			if(!marketPays){
				Console.WriteLine("Soomla: the market answers " + itemId + " unpaid");
				return;
			}
			StoreEvents.OnItemPurchased(item);
		}
	}
}
