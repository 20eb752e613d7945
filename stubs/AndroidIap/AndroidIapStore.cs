// Stand-in for the Android billing plug-in: the Java class com.lib.IAP15.AndroidUnityActivity that the
// game reaches through AndroidJavaClass (its static calls are handed here by AndroidJava.cs), and
// behind it the device's store. The store describes the app's products (AndroidIap_GetSkuDetails:
// price in micros and currency, as its catalog lists them; a product it does not sell gives "") and
// takes no payment: AndroidIap_Purchase answers "" (not purchased), so every purchase ends unpaid.
// Only a test, in its own process, may set Paid; then a purchase answers the store's purchase data
// (orderId, productId, developerPayload = the payload the game passed, purchaseToken), the receipt
// the game hands to its server.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public static class AndroidIapStore
{
	public const string JavaClass = "com.lib.IAP15.AndroidUnityActivity";

	// Set by a test's own code only; no setting, variable or start option sets it.
	public static bool Paid;

	// The store's catalog: product id -> price in yen (the same products and prices as the server
	// stand-in's rows cp_product, premium_offer and special_offer).
	private static readonly Dictionary<string, int> Catalog = new Dictionary<string, int>
	{
		{ "cp_005", 120 }, { "cp_025", 600 }, { "cp_052", 1200 }, { "cp_220", 4800 },
		{ "premium_30", 960 }, { "premium_30_cp", 2400 }, { "special_welcome", 480 }, { "special_weekly", 1200 },
	};

	private static int orders;

	public static object CallStatic(string methodName, object[] args)
	{
		string productId = args.Length > 0 ? args[0] as string : null;
		int price;
		bool sold = productId != null && Catalog.TryGetValue(productId, out price);
		switch (methodName)
		{
		case "AndroidIap_GetSkuDetails":
			if (!sold)
			{
				return string.Empty;
			}
			return JsonConvert.SerializeObject(new Dictionary<string, object>
			{
				{ "productId", productId }, { "price_amount_micros", (long)Catalog[productId] * 1000000 }, { "price_currency_code", "JPY" },
			});
		case "AndroidIap_Purchase":
			if (!sold || !Paid)
			{
				return string.Empty;
			}
			orders++;
			return JsonConvert.SerializeObject(new Dictionary<string, object>
			{
				{ "orderId", "GPA." + orders.ToString("0000") }, { "productId", productId },
				{ "developerPayload", args.Length > 1 ? args[1] : string.Empty }, { "purchaseToken", Guid.NewGuid().ToString("N") },
			});
		}
		return null;
	}
}
