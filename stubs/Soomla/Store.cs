// Stand-in for the Soomla store SDK (a billing service, not rebuilt): the store assets keep what
// they are given, and the inventory keeps balances in memory. No purchase can be made, so an item
// is owned only where StoreInventory.GiveItem gives it.
using System.Collections.Generic;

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

    public abstract class VirtualItem
    {
        public readonly string Name;
        public readonly string Description;
        public readonly string ItemId;

        protected VirtualItem(string name, string description, string itemId)
        {
            this.Name = name;
            this.Description = description;
            this.ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
        {
        }
    }

    public class VirtualCurrencyPack : VirtualItem
    {
        public readonly int CurrencyAmount;
        public readonly string CurrencyItemId;
        public readonly PurchaseWithMarket PurchaseType;

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : base(name, description, itemId)
        {
            this.CurrencyAmount = currencyAmount;
            this.CurrencyItemId = currencyItemId;
            this.PurchaseType = purchaseType;
        }
    }

    public abstract class VirtualGood : VirtualItem
    {
        public readonly PurchaseWithMarket PurchaseType;

        protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId)
        {
            this.PurchaseType = purchaseType;
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCategory
    {
        public readonly string Name;
        public readonly List<string> GoodsItemIds;

        public VirtualCategory(string name, List<string> goodsItemIds)
        {
            this.Name = name;
            this.GoodsItemIds = goodsItemIds;
        }
    }

    public class PurchaseWithMarket
    {
        public readonly string ProductId;
        public readonly double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            this.ProductId = productId;
            this.Price = price;
        }
    }

    public static class SoomlaStore
    {
        /// <summary>
        /// Registers the item ids of the currencies, goods and packs, each at balance 0.
        /// </summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
            // In this stub every balance returns to 0 at each start; Soomla keeps balances in its
            // local storage across sessions.
            StoreInventory.Balances.Clear();
            List<VirtualItem> items = new List<VirtualItem>();
            items.AddRange(storeAssets.GetCurrencies());
            items.AddRange(storeAssets.GetGoods());
            items.AddRange(storeAssets.GetCurrencyPacks());
            foreach (VirtualItem item in items)
                StoreInventory.Balances[item.ItemId] = 0;
        }
    }

    public static class StoreInventory
    {
        internal static readonly Dictionary<string, int> Balances = new Dictionary<string, int>();

        /// <summary>
        /// Throws KeyNotFoundException for an item id that was not registered.
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            return Balances[itemId];
        }

        public static void GiveItem(string itemId, int amount)
        {
            Balances[itemId] = GetItemBalance(itemId) + amount;
        }

        public static void TakeItem(string itemId, int amount)
        {
            Balances[itemId] = GetItemBalance(itemId) - amount;
        }
    }
}
