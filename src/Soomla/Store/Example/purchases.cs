/*
 * Defines the in-app store catalogue read through IStoreAssets. It has no currencies, currency
 * packs or categories, and two lifetime goods, each bought through the platform market at 0.99.
 * GetGoods returns the two static fields, so any new good must be declared and also added to that
 * array.
 */
using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.Example{
	public class purchases : IStoreAssets{
		public int GetVersion() {
			return 14;
		}//end func
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}//end func
		
		public VirtualGood[] GetGoods() {
			return new VirtualGood[] { purchase_tank02, purchase_tank03};
		}//end func
		 
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}//end func
		
		public VirtualCategory[] GetCategories(){
			return new VirtualCategory[]{};
		}//end func
	

		public static VirtualGood purchase_tank02 = new LifetimeVG(
			"Bradley",
            "Infinite lives for Bradley",
            "tank02",
			new PurchaseWithMarket("com.quanoto.tank.tank02", 0.99) //IOS
		);
		
		public static VirtualGood purchase_tank03 = new LifetimeVG(
			"Pyro",
            "Infinite lives for Pyro",
            "tank03",
			new PurchaseWithMarket("com.quanoto.tank.tank03", 0.99) //IOS
		);
	}//end class
}//end namespace
