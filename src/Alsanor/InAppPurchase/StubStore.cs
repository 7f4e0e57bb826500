using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Alsanor.InAppPurchase {
	/// <summary>
	/// The store used off the devices (Store.GetStore on any other platform, or when forced). Setup
	/// loads one product per requested id, in euros with no price (the game shows its own dummy
	/// prices in euros for this store); a purchase is not paid, so it answers cancelled, unless a
	/// test's own call has set PaysNextPurchase.
	/// </summary>
	public class StubStore : IStore {

		private ProductsLoadedEventHandler _productsLoadedEvent;
		private TransactionCancelledEventHandler _transactionCancelledEvent;
		private ShouldFinishTransactionEventEventHandler _shouldFinishTransactionEvent;
		private TransactionSucceededEventHandler _transactionSucceededEvent;

		public StubStore(string callbackGameObjectName) {
			products = new Product[0];
			queryState = ProductQueryState.InProgress;
		}

		public ProductsLoadedEventHandler ProductsLoadedEvent { set { _productsLoadedEvent = value; } }
		public ShouldFinishTransactionEventEventHandler ShouldFinishTransactionEvent { set { _shouldFinishTransactionEvent = value; } }
		public TransactionSucceededEventHandler TransactionSucceededEvent { set { _transactionSucceededEvent = value; } }
		public TransactionDeferredEventHandler TransactionDeferredEvent { set { } }
		public TransactionCancelledEventHandler TransactionCancelledEvent { set { _transactionCancelledEvent = value; } }
		public TransactionFailedEventHandler TransactionFailedEvent { set { } }

		/// <summary>
		/// Set only by a test: the next purchase is paid with a transaction that carries a receipt,
		/// and succeeds once the game has decided to finish it. Cleared by that purchase.
		/// </summary>
		public bool PaysNextPurchase { get; set; }

		public Product[] products { get; private set; }
		public ProductQueryState queryState { get; private set; }

		public void Setup(StoreInitData data) {
			products = (data.productIds ?? new string[0])
				.Select(id => new Product { productId = id, title = id, description = string.Empty, priceText = string.Empty, currencyCode = "EUR" })
				.ToArray();
			queryState = ProductQueryState.Success;

			if (_productsLoadedEvent != null) {
				_productsLoadedEvent(products, queryState);
			}
		}

		public void Purchase(string productId) {
			if (PaysNextPurchase) {
				PaysNextPurchase = false;
				Debug.Log("StubStore: purchase of " + productId + " is paid");
				var transaction = new Transaction {
					storeId = StoreId.StubStore,
					transactionId = "stub." + Guid.NewGuid().ToString("N"),
					productId = productId,
					receiptInBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(productId)),
					signature = string.Empty
				};
				_shouldFinishTransactionEvent(transaction).Then(finish => {
					if (finish && _transactionSucceededEvent != null) {
						_transactionSucceededEvent(productId);
					}
				});
				return;
			}
			Debug.Log("StubStore: purchase of " + productId + " is not paid");
			if (_transactionCancelledEvent != null) {
				_transactionCancelledEvent(productId);
			}
		}
	}
}
