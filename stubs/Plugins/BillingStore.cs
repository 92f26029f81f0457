// Stand-in for the in-app billing store plug-in (the platform store): no payment can be made here,
// so every purchase ends failed.
using System;
using UnityEngine;

public static class BillingStore {
	public static bool billingSupported = true;
	public static Action<string> purchaseSucceeded;
	public static Action<string> purchaseCancelled;
	public static Action<string> purchaseFailed;

	public static void Init() {
		Debug.Log("BillingStore: init (stand-in, answers unpaid)");
	}

	public static void PurchaseProduct(string productId) {
		Debug.Log("BillingStore: purchase of " + productId + " failed: not paid");
		purchaseFailed(productId);
	}
}
