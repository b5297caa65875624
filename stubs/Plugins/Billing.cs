// Stand-in for the app store's in-app billing service that the store window (DHStorekit) lists and buys
// its products through (the game names no billing plug-in, so the members are the few the store calls):
// it lists its products' prices and answers every purchase unpaid, as cancelled by the user; only the
// host's own payNextPurchase makes the next purchase paid.
using System;
using System.Collections.Generic;

public static class InAppBilling {
	// The products on sale, by identifier, with their prices as the service formats them.
	static readonly Dictionary<string, string> prices = new Dictionary<string, string> {
		{ "coins_1", "$0.99" }, { "coins_2", "$2.99" }, { "coins_3", "$5.99" }, { "coins_4", "$9.99" },
		{ "gold_1", "$1.99" }, { "gold_2", "$4.99" }, { "gold_3", "$9.99" }, { "gold_4", "$19.99" }
	};
	static bool payNext;

	// The product's price; null when the service does not sell it.
	public static string getPrice(string productId) {
		string price;
		return prices.TryGetValue(productId, out price) ? price : null;
	}

	// Answers the purchase with the product and whether it was paid.
	public static void purchaseProduct(string productId, Action<string, bool> answer) {
		bool paid = payNext && prices.ContainsKey(productId);
		payNext = false;
		answer(productId, paid);
	}

	// Stand-in only: the host pays for the next purchase.
	public static void payNextPurchase() { payNext = true; }

	// Stand-in only: a fresh device, with nothing paid in advance.
	public static void Reset() { payNext = false; }
}
