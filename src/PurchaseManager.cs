/*
 * Passes a purchase to AppStore and wraps AppStore's two-argument completion callback so the
 * handler also receives the requested token and quantity.
 */
using UnityEngine;
using System;

public class PurchaseManager : MonoBehaviour {

	public static string RestoredPurchaseID;
	
	public delegate void PurchaseCompleteHandler(string purchaseID, int quantity, System.Object transaction, bool success);	
	
	public static void PurchaseItem(string token, int quantity, PurchaseCompleteHandler action) {
		AppStore.Purchase(token, quantity, (transaction, success) => action(token, quantity, transaction, success));
	}
   
}
