using UnityEngine;

/// <summary>
/// The IPurchaseController over the in-app billing store: passes purchases to the store and raises
/// the store's answers as its events.
/// </summary>
public class StorePurchaseController : IPurchaseController {
	public event OnPurchaseSucceededDel OnPurchaseSucceeded;
	public event OnPurchaseCancelledDel OnPurchaseCancelled;
	public event OnPurchaseFailedDel OnPurchaseFailed;

	public void Init() {
		BillingStore.purchaseSucceeded = id => { if(OnPurchaseSucceeded != null) OnPurchaseSucceeded(id); };
		BillingStore.purchaseCancelled = id => { if(OnPurchaseCancelled != null) OnPurchaseCancelled(id); };
		BillingStore.purchaseFailed = id => { if(OnPurchaseFailed != null) OnPurchaseFailed(id); };
		BillingStore.Init();
	}

	public bool PurchaseSupported() {
		return BillingStore.billingSupported;
	}

	public void PurchaseProduct(string id) {
		Debug.Log("Purchase: " + id);
		BillingStore.PurchaseProduct(id);
	}
}
