/*
 * Declares the in-app store catalog for the Soomla store library: one gem currency, four gem packs
 * bought through the platform market, one lifetime coin-doubler good, and two categories that
 * group item IDs. The Get methods return these static objects, and GetVersion reports version 1.
 * Packs, goods and categories refer to items through the ID constants, so changing one constant
 * changes every reference to it.
 */
using Soomla.Store;
using System.Collections.Generic;

public class SoomlaAssets : IStoreAssets {

	public int GetVersion() {
		return 1;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{GEM_CURRENCY};
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{COIN_DOUBLER};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		// The packs are returned in the same order as the item IDs in CURRENCY_PACKS_CATEGORY.
		return new VirtualCurrencyPack[]{SIX_GEMS_PACK, FIFTEEN_GEMS_PACK, FOURTY_GEMS_PACK, HUNDRED_GEMS_PACK};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{GENERAL_CATEGORY, CURRENCY_PACKS_CATEGORY};
	}

	/** STATIC DATA */

	public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency(
		"Gems",												// name
		"Gems currency",									// description
		GEM_CURRENCY_ID										// item id
	);

	/// <summary>
	/// Every pack names this ID as its currency, so the gems in each pack are added to
	/// GEM_CURRENCY. Using the const ahead of its declaration works because consts are compile-time
	/// values.
	/// </summary>
	public const string GEM_CURRENCY_ID = "currency_gem";

	/** Packs */
	public static VirtualCurrencyPack SIX_GEMS_PACK = new VirtualCurrencyPack(
		"6 Diamonds",												// name
		"6 Diamons",											// description
		SIX_GEMS_PACK_ID, 									// item id
		6, 													// number of diamonds in the pack
		GEM_CURRENCY_ID,										// the currency associated with this pack
		new PurchaseWithMarket(SIX_GEMS_PACK_PRODUCT_ID, 0.99)// purchase type
	);
	/// <summary>
	/// The item ID is what the catalog and categories refer to; the separate product ID and the
	/// price go to PurchaseWithMarket for the market purchase.
	/// </summary>
	public const string SIX_GEMS_PACK_ID = "six_gems_pack";
	public const string SIX_GEMS_PACK_PRODUCT_ID = "six_gems_pack_id";

	public static VirtualCurrencyPack FIFTEEN_GEMS_PACK = new VirtualCurrencyPack(
		"15 Diamonds",
		"15 Diamonds",
		FIFTEEN_GEMS_PACK_ID,
		15,
		GEM_CURRENCY_ID,	
		new PurchaseWithMarket(FIFTEEN_GEMS_PACK_PRODUCT_ID, 1.99)
	);
	/// <summary>
	/// Pack of 15 gems priced at 1.99, linked to the gem currency like the other packs.
	/// </summary>
	public const string FIFTEEN_GEMS_PACK_ID = "fifteen_gems_pack";
	public const string FIFTEEN_GEMS_PACK_PRODUCT_ID = "fifteen_gems_pack_id";

	public static VirtualCurrencyPack FOURTY_GEMS_PACK = new VirtualCurrencyPack(
		"40 Diamonds",
		"40 Diamonds",
		FOURTY_GEMS_PACK_ID,
		40,
		GEM_CURRENCY_ID,	
		new PurchaseWithMarket(FOURTY_GEMS_PACK_PRODUCT_ID, 4.99)
	);
	/// <summary>
	/// Pack of 40 gems priced at 4.99.
	/// </summary>
	public const string FOURTY_GEMS_PACK_ID = "fourty_gems_pack";
	public const string FOURTY_GEMS_PACK_PRODUCT_ID = "fourty_gems_pack_id";

	public static VirtualCurrencyPack HUNDRED_GEMS_PACK = new VirtualCurrencyPack(
		"100 Diamonds",
		"100 Diamonds",
		HUNDRED_GEMS_PACK_ID,
		100,
		GEM_CURRENCY_ID,	
		new PurchaseWithMarket(HUNDRED_GEMS_PACK_PRODUCT_ID, 9.99)
	);
	/// <summary>
	/// Pack of 100 gems priced at 9.99, the largest pack.
	/// </summary>
	public const string HUNDRED_GEMS_PACK_ID = "hundred_gems_pack";
	public const string HUNDRED_GEMS_PACK_PRODUCT_ID = "hundred_gems_pack_id";

	/** Goods */
	public static VirtualGood COIN_DOUBLER = new LifetimeVG(
		"Coin Doubler", 													// name
		"Coin Doubler", 													// description
		COIN_DOUBLER_ID,                            						// item id
		new PurchaseWithMarket(COIN_DOUBLER_PRODUCT_ID, 1.99)               // the way this virtual good is purchased
	);
	/// <summary>
	/// COIN_DOUBLER is a LifetimeVG, a good that stays owned once bought; GENERAL_CATEGORY lists it
	/// by this ID.
	/// </summary>
	public const string COIN_DOUBLER_ID = "coin_doubler";
	public const string COIN_DOUBLER_PRODUCT_ID = "coin_doubler_id";

	// Categories
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>{ COIN_DOUBLER_ID }
	);

	/// <summary>
	/// Groups the four pack item IDs; each entry must match a pack's item ID constant.
	/// </summary>
	public static VirtualCategory CURRENCY_PACKS_CATEGORY = new VirtualCategory(
		"Curreny Packs", new List<string>{ SIX_GEMS_PACK_ID, FIFTEEN_GEMS_PACK_ID, FOURTY_GEMS_PACK_ID, HUNDRED_GEMS_PACK_ID }
	);
}
