// Stand-in for the Soomla store: the coin packs it is given, and market purchases that always end
// unpaid (started, then cancelled). Only a test's own call (payNextPurchase) makes one pay. The
// answers arrive on the next frame.
using System;
using System.Linq;
using UnityEngine;

namespace Soomla.Store {

	public abstract class VirtualItem {
		public string Name { get; protected set; }
		public string ItemId { get; protected set; }
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string itemId) {
			Name = name;
			ItemId = itemId;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;

		public VirtualCurrencyPack(string name, string itemId, int currencyAmount) {
			Name = name;
			ItemId = itemId;
			CurrencyAmount = currencyAmount;
		}
	}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem, string, string> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedErrorInStore;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
	}

	public static class SoomlaStore {
		static VirtualCurrencyPack[] packs = new VirtualCurrencyPack[0];
		internal static bool payNextPurchase;

		public static void Initialize(VirtualCurrencyPack[] storePacks) {
			packs = storePacks;
			Engine.Post(() => { if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized(); });
		}

		public static void BuyMarketItem(string itemId) {
			VirtualCurrencyPack pack = packs.FirstOrDefault(p => p.ItemId == itemId);
			if (pack == null) throw new ArgumentException("no store item " + itemId);
			bool pays = payNextPurchase;
			payNextPurchase = false;
			Engine.Post(() => {
				if (StoreEvents.OnMarketPurchaseStarted != null) StoreEvents.OnMarketPurchaseStarted(pack);
				if (!pays) {
					if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(pack);
				} else if (StoreEvents.OnMarketPurchase != null) {
					StoreEvents.OnMarketPurchase(pack, "token-" + itemId, "");
				}
			});
		}
	}
}
