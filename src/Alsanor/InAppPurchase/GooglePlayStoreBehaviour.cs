/*
 * Forwards each string callback to the GooglePlayStore in store, including a purchase JSON through
 * PaymentSucceeded. Store.GetStore attaches this component to its persistent callback object and
 * sets store right after AddComponent.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace Alsanor.InAppPurchase {
	public class GooglePlayStoreBehaviour: MonoBehaviour {

		public GooglePlayStore store;

		void Awake() {
			// Keeps this object alive across scene loads.
			DontDestroyOnLoad(transform.gameObject);
		}

		public void ProductsLoaded(string productsIds) {
			store.ProductsLoaded(productsIds);
		}

		public void PaymentSucceeded(string purchaseJson) {
			store.PaymentSucceeded(purchaseJson);
		}

		public void TransactionSucceeded(string productId) {
			store.TransactionSucceeded(productId);
		}

		public void TransactionCancelled(string productId) {
			store.TransactionCancelled(productId);
		}

		public void TransactionFailed(string productIdAndErrorCode) {
			store.TransactionFailed(productIdAndErrorCode);
		}
	}
}
