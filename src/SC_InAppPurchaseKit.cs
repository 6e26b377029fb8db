/*
 * Defines the seven coin packs once and hands them to the store in Initialize, after routing each
 * StoreEvents callback to the static event here of the same meaning, so the game's code subscribes
 * to this class rather than to the store. The pack getters and FindVirtualCurrencyPack read the
 * same array by position.
 */
using System;
using Soomla.Store;

/// <summary>
/// The coin packs of the store and the game's purchase requests; the store's answers come
/// through its static events.
/// </summary>
public static class SC_InAppPurchaseKit {
	public static event Action onSoomlaStoreInitialized;
	public static event Action<PurchasableVirtualItem> onMarketPurchaseStarted;
	public static event Action<PurchasableVirtualItem, string, string> onMarketPurchase;
	public static event Action<PurchasableVirtualItem> onMarketPurchaseCancelled;
	public static event Action<string> onUnexpectedErrorInStore;
	public static event Action<VirtualCurrency, int, int> onCurrencyBalanceChanged;

	/// <summary>
	/// Position matters: Get50Pack through Get100KPack read indexes 0 to 6, so reordering this
	/// array changes what each one returns.
	/// </summary>
	static readonly VirtualCurrencyPack[] packs = {
		new VirtualCurrencyPack("50 Coins", "50", 50),
		new VirtualCurrencyPack("225 Coins", "225", 225),
		new VirtualCurrencyPack("675 Coins", "675", 675),
		new VirtualCurrencyPack("1500 Coins", "1500", 1500),
		new VirtualCurrencyPack("5K Coins", "5k", 5000),
		new VirtualCurrencyPack("25K Coins", "25k", 25000),
		new VirtualCurrencyPack("100K Coins", "100k", 100000)
	};

	public static void Initialize(string publicKey) {
		// Each assignment replaces any handler already on StoreEvents. They are set before
		// SoomlaStore.Initialize so that callbacks raised while it runs reach these events.
		StoreEvents.OnSoomlaStoreInitialized = () => { if (onSoomlaStoreInitialized != null) onSoomlaStoreInitialized(); };
		StoreEvents.OnMarketPurchaseStarted = item => { if (onMarketPurchaseStarted != null) onMarketPurchaseStarted(item); };
		StoreEvents.OnMarketPurchase = (item, token, payload) => { if (onMarketPurchase != null) onMarketPurchase(item, token, payload); };
		StoreEvents.OnMarketPurchaseCancelled = item => { if (onMarketPurchaseCancelled != null) onMarketPurchaseCancelled(item); };
		StoreEvents.OnUnexpectedErrorInStore = message => { if (onUnexpectedErrorInStore != null) onUnexpectedErrorInStore(message); };
		StoreEvents.OnCurrencyBalanceChanged = (currency, balance, added) => { if (onCurrencyBalanceChanged != null) onCurrencyBalanceChanged(currency, balance, added); };
		SoomlaStore.Initialize(packs);
	}

	public static string Get50Pack() { return packs[0].ItemId; }
	public static string Get225Pack() { return packs[1].ItemId; }
	public static string Get675Pack() { return packs[2].ItemId; }
	public static string Get1500Pack() { return packs[3].ItemId; }
	public static string Get5KPack() { return packs[4].ItemId; }
	public static string Get25KPack() { return packs[5].ItemId; }
	public static string Get100KPack() { return packs[6].ItemId; }

	public static VirtualCurrencyPack[] GetVirtualCurrencyPacks() {
		// The array itself is returned, so writing into it changes the packs seen by every getter.
		return packs;
	}

	public static int FindVirtualCurrencyPack(string itemId) {
		// Gives -1 when no pack has this item id.
		return Array.FindIndex(packs, p => p.ItemId == itemId);
	}

	public static void BuyItem(string itemId) {
		SoomlaStore.BuyMarketItem(itemId);
	}
}
