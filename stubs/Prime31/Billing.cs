// Stand-in for Prime31's Google Play billing plug-in (a billing service, not rebuilt): billing is
// reported supported on the frame after init, product data arrives, and every purchase fails.
// Only code under tests/ may set `paid` (or turn billing off) through the internal fields.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct {
	public string productId;

	public override string ToString () {
		return productId;
	}
}

public static class GoogleIABManager {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;

	internal static void Init (bool supported) {
		if (supported) {
			if (billingSupportedEvent != null) billingSupportedEvent();
		} else if (billingNotSupportedEvent != null) billingNotSupportedEvent("billing not supported");
	}
}

public static class IAP {
	internal static bool billingSupported = true;
	internal static bool paid;

	public static void init (string androidPublicKey) {
		Host.answers.Add(() => GoogleIABManager.Init(billingSupported));
	}

	public static void requestProductData (string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler) {
		var products = new List<IAPProduct>();
		foreach (string sku in androidSkus)
			products.Add(new IAPProduct { productId = sku });
		completionHandler(products);
	}

	public static void purchaseConsumableProduct (string productId, Action<bool> completionHandler) {
		Host.Print("purchase request: " + productId);
		completionHandler(paid);
	}
}

public static class GoogleIAB {
	public static void consumeProduct (string sku) {
		Host.Print("consume " + sku);
	}

	public static void unbindService () {}
}
