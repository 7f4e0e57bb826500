using System.Linq;
using UnityEngine;

namespace Alsanor.InAppPurchase {
	/// <summary>
	/// The store used off the devices (Store.GetStore on any other platform, or when forced). Setup
	/// loads one product per requested id, in euros with no price (the game shows its own dummy
	/// prices in euros for this store); a purchase is never paid, so it answers cancelled.
	/// </summary>
	public class StubStore : IStore {

		private ProductsLoadedEventHandler _productsLoadedEvent;
		private TransactionCancelledEventHandler _transactionCancelledEvent;

		public StubStore(string callbackGameObjectName) {
			products = new Product[0];
			queryState = ProductQueryState.InProgress;
		}

		public ProductsLoadedEventHandler ProductsLoadedEvent { set { _productsLoadedEvent = value; } }
		public ShouldFinishTransactionEventEventHandler ShouldFinishTransactionEvent { set { } }
		public TransactionSucceededEventHandler TransactionSucceededEvent { set { } }
		public TransactionDeferredEventHandler TransactionDeferredEvent { set { } }
		public TransactionCancelledEventHandler TransactionCancelledEvent { set { _transactionCancelledEvent = value; } }
		public TransactionFailedEventHandler TransactionFailedEvent { set { } }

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
			Debug.Log("StubStore: purchase of " + productId + " is not paid");
			if (_transactionCancelledEvent != null) {
				_transactionCancelledEvent(productId);
			}
		}
	}
}
