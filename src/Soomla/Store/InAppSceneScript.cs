/*
 * Shows a yes/no purchase prompt and, on yes, asks Soomla to buy the first non-consumable item.
 * Start subscribes to the store-initialized event before initializing the store, and that handler
 * fills the static item list, which stays null until it fires.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

namespace Soomla.Store
{
	public class InAppSceneScript : MonoBehaviour {
		
		public GameObject yesButton;
		public GameObject noButton;
		private GameObject yesInstance;
		private GameObject noInstance;
		private LevelSelectButtonScript yesScript;
		public static List<NonConsumableItem> NonConsumableItems;
		
		public void onSoomlaStoreInitialized() {
			NonConsumableItems = StoreInfo.GetNonConsumableItems();
		}
		
		private static InAppEventHandler inAppHandler = null;
	
		// Use this for initialization
		void Start () {
			
			inAppHandler = new InAppEventHandler();
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;			
			
			SoomlaStore.Initialize(new InAppAssets());
			
			yesInstance = (GameObject)Instantiate(yesButton, yesButton.transform.position, Quaternion.identity);
			noInstance = (GameObject)Instantiate(noButton, noButton.transform.position, Quaternion.identity);
			yesScript = yesInstance.GetComponent<LevelSelectButtonScript>();
			
		}
		
		// Update is called once per frame
		void Update () {
			
			if(yesScript.pressed){
				
				// Item index 0 is the one bought; a failed purchase is logged, not rethrown.
				NonConsumableItem yesItem = NonConsumableItems[0];
				try{
					StoreInventory.BuyItem(yesItem.ItemId);
				} catch(Exception e) {
                	Debug.Log("Soomla/Unity" + e.Message);
				}
				
			}
			
		}
	}
}
