// Stand-in for the Soomla store plug-in: the catalogue types the game names, SoomlaStore that
// keeps the catalogue's goods, and StoreInventory whose market answers unpaid. Only a test's own
// call (StoreInventory.MarketPays) makes it pay, and then OnMarketPurchase is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class VirtualCurrency { }
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price) { }
    }

    public class PurchasableVirtualItem
    {
        public string ItemId;
        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) { ItemId = itemId; }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action OnSoomlaStoreInitialized;
    }

    public static class SoomlaStore
    {
        internal static VirtualGood[] goods = new VirtualGood[0];

        public static void Initialize(IStoreAssets assets)
        {
            goods = assets.GetGoods();
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }
    }

    public static class StoreInventory
    {
        /// <summary>Test switch: the market pays for purchases while set; it answers unpaid otherwise.</summary>
        public static bool MarketPays;

        public static void BuyItem(string itemId, string payload)
        {
            VirtualGood good = SoomlaStore.goods.FirstOrDefault(g => g.ItemId == itemId);
            if (good == null) throw new InvalidOperationException("The store holds no item " + itemId);
            if (!MarketPays)
            {
                Debug.Log("market: " + itemId + " not paid");
                return;
            }
            StoreEvents.OnMarketPurchase?.Invoke(good, payload, new Dictionary<string, string>());
        }

        /// <summary>Host entry: a fresh launch, with no handlers, no catalogue and an unpaid market.</summary>
        internal static void Reset()
        {
            StoreEvents.OnMarketPurchase = null;
            StoreEvents.OnSoomlaStoreInitialized = null;
            SoomlaStore.goods = new VirtualGood[0];
            MarketPays = false;
        }
    }
}
