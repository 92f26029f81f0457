/*
 * Contract for an in-app purchase service: initialise it, check that purchasing is supported,
 * request a product by id, and receive success, cancel or failure events carrying that id.
 */
using UnityEngine;

public interface IPurchaseController {

	event OnPurchaseSucceededDel OnPurchaseSucceeded;
	event OnPurchaseCancelledDel OnPurchaseCancelled;
	event OnPurchaseFailedDel OnPurchaseFailed;

	void Init();
	bool PurchaseSupported ();
	void PurchaseProduct(string id);
}

public delegate void OnPurchaseSucceededDel(string productId);
public delegate void OnPurchaseCancelledDel(string productId);
public delegate void OnPurchaseFailedDel(string productId);
