using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// Sets "UnlockedAll" to 1 once the unlock-all item is bought.
	/// </summary>
	public class InAppEventHandler {

		public InAppEventHandler() {
			StoreEvents.OnItemPurchased += onItemPurchased;
		}

		public void onItemPurchased(NonConsumableItem item) {
			if(item.ItemId == InAppAssets.UNLOCK_ALL_ITEM_ID){
				PlayerPrefs.SetInt("UnlockedAll", 1);
			}
		}
	}
}
