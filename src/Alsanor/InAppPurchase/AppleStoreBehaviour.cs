/*
 * Forwards each string callback to the AppleStore in store. Store.GetStore adds this component to
 * its callback object and sets store just after, so a callback arriving before that assignment
 * would throw.
 */
using UnityEngine;

namespace Alsanor.InAppPurchase {
	public class AppleStoreBehaviour: MonoBehaviour {

		public AppleStore store;

		void Awake() {
			// Keeps the callback object across scene loads so that later callbacks still find it.
			DontDestroyOnLoad(transform.gameObject);
		}

		public void ProductsLoaded(string productsIds) {
			store.ProductsLoaded(productsIds);
		}

		public void TransactionSucceeded(string transactionId) {
			store.TransactionSucceeded(transactionId);
		}

		public void TransactionDeferred(string productId) {
			store.TransactionDeferred(productId);
		}

		public void TransactionCancelled(string productId) {
			store.TransactionCancelled(productId);
		}

		public void TransactionFailed(string productIdAndErrorCode) {
			store.TransactionFailed(productIdAndErrorCode);
		}

	}
}
