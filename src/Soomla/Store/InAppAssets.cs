namespace Soomla.Store
{
	/// <summary>
	/// The store's one item: unlock all (levels 2 to 4, no ads).
	/// </summary>
	public class InAppAssets : IStoreAssets {

		public const string UNLOCK_ALL_ITEM_ID = "unlock_all";

		public static NonConsumableItem UNLOCK_ALL = new NonConsumableItem("Unlock All", "Unlocks levels 2 to 4 and removes the ads", UNLOCK_ALL_ITEM_ID);

		public NonConsumableItem[] GetNonConsumableItems() {
			return new NonConsumableItem[]{UNLOCK_ALL};
		}
	}
}
