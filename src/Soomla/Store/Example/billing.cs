/*
 * Connects in-app purchases to tank unlocks. Start subscribes a market-purchase handler and
 * initializes the store with a purchases asset. buyTank02 and buyTank03 start a purchase by item
 * id. When a purchase completes, the handler matches the item id and calls unlock with 2 or 3.
 * BuyItem errors are logged and shown on the debug_text label.
 */
using Soomla.Store;
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store.Example;

namespace Soomla.Store.Example{
	public class billing : MonoBehaviour {
		public static billing Instance = null;
		public static List<LifetimeVG> nonConsumableItems;
		public static LifetimeVG bradleyItem;
		// Use this for initialization
		void Start () {
			GameObject debugText = GameObject.Find ("debug_text"); 
			// The lambda captures the debugText found just above, so the debug_text object must
			// exist when Start runs, or the handler's first line throws.
			StoreEvents.OnMarketPurchase += (pvi, str, dic) => {
				debugText.GetComponent<UnityEngine.UI.Text>().text = "purchased OnItemPurchased: " + pvi.ItemId;
				if(pvi.ItemId == purchases.purchase_tank02.ItemId){
					interface_controller.Instance.unlock(2, -1);
				}
				if(pvi.ItemId == purchases.purchase_tank03.ItemId){
					interface_controller.Instance.unlock(3, -1);
				}
			};
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized; 
			SoomlaStore.Initialize(new purchases());
		}
		void Awake(){
			// Set in Awake so that other scripts can use Instance from their own Start methods.
			Instance = this;
		}
		public void onSoomlaStoreInitialized() {
			GameObject debugText = GameObject.Find ("debug_text"); 
            try
            {
            }
            catch (Exception e) { Debug.Log("SOOMLA/UNITY: " + e.Message); debugText.GetComponent<UnityEngine.UI.Text>().text = "SOOMLA/UNITY: " + e.Message; }
		}
		public void buyTank02(){
			
			GameObject debugText = GameObject.Find ("debug_text"); 
            try { StoreInventory.BuyItem(purchases.purchase_tank02.ItemId, "okokok"); }
            catch (Exception e) { Debug.Log("SOOMLA/UNITY: " + e.Message); debugText.GetComponent<UnityEngine.UI.Text>().text = "SOOMLA/UNITY: " + e.Message; }
		}
		public void buyTank03(){
			
			GameObject debugText = GameObject.Find ("debug_text"); 
            try { StoreInventory.BuyItem(purchases.purchase_tank03.ItemId, "okokok"); }
            catch (Exception e) { Debug.Log("SOOMLA/UNITY: " + e.Message); debugText.GetComponent<UnityEngine.UI.Text>().text = "SOOMLA/UNITY: " + e.Message; }
		}
	}
}
