// Stand-in for Prime31's Google Play billing plugin (Prime31 is not here; no store: purchases fail unless a test arms one).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class GooglePurchase {
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string productId;
		public string packageName;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo {
		public string productId;
	}

	public static class GoogleIAB {
		public static void init(string publicKey) {
			EngineHost.pluginCalls.Add("GoogleIAB.init");
			// Billing is reported as supported on the next frame whatever key is given, so
			// billingNotSupportedEvent is never raised, whereas the real plugin asks Google Play
			// on the device and can report billing as unsupported.
			GoogleIABManager.Supported();
		}

		// No store, so nothing is ever owned: the inventory comes back empty.
		public static void queryInventory(string[] skus) {
			EngineHost.pluginCalls.Add("GoogleIAB.queryInventory(" + string.Join(", ", skus) + ")");
			GoogleIABManager.Inventory(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct(string sku) {
			EngineHost.pluginCalls.Add("GoogleIAB.purchaseProduct(" + sku + ")");
			if (EngineHost.purchaseArmed) {
				EngineHost.purchaseArmed = false;
				GooglePurchase p = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
				GoogleIABManager.Purchased(p);
			} else {
				GoogleIABManager.Failed("Purchase not made: no store here", 1);
			}
		}
	}

	public static class GoogleIABManager {
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		// Answers come on a later frame.
		internal static void Supported() { EngineHost.NextFrame(() => billingSupportedEvent?.Invoke()); }
		internal static void Inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { EngineHost.NextFrame(() => queryInventorySucceededEvent?.Invoke(p, s)); }
		internal static void Purchased(GooglePurchase p) { EngineHost.NextFrame(() => purchaseSucceededEvent?.Invoke(p)); }
		internal static void Failed(string error, int response) { EngineHost.NextFrame(() => purchaseFailedEvent?.Invoke(error, response)); }
	}
}
