using UnityEngine;

namespace Alsanor.InAppPurchase {
	/// <summary>
	/// A store that works through a native billing plugin, which is not part of this code: off the
	/// device nothing answers, so Setup and Purchase only log, products stay empty and the plugin's
	/// callbacks (forwarded by the store's behaviour) only log what they receive.
	/// </summary>
	public abstract class NativeStore : IStore {

		private readonly string _callbackGameObjectName;

		protected NativeStore(string callbackGameObjectName) {
			_callbackGameObjectName = callbackGameObjectName;
			products = new Product[0];
			queryState = ProductQueryState.InProgress;
		}

		public ProductsLoadedEventHandler ProductsLoadedEvent { set { } }
		public ShouldFinishTransactionEventEventHandler ShouldFinishTransactionEvent { set { } }
		public TransactionSucceededEventHandler TransactionSucceededEvent { set { } }
		public TransactionDeferredEventHandler TransactionDeferredEvent { set { } }
		public TransactionCancelledEventHandler TransactionCancelledEvent { set { } }
		public TransactionFailedEventHandler TransactionFailedEvent { set { } }

		public Product[] products { get; private set; }
		public ProductQueryState queryState { get; private set; }

		public void Setup(StoreInitData data) {
			Log("Setup: no native plugin, callbacks would go to " + _callbackGameObjectName);
		}

		public void Purchase(string productId) {
			Log("Purchase " + productId + ": no native plugin");
		}

		public void ProductsLoaded(string productsIds) {
			Log("ProductsLoaded " + productsIds);
		}

		public void TransactionCancelled(string productId) {
			Log("TransactionCancelled " + productId);
		}

		public void TransactionFailed(string productIdAndErrorCode) {
			Log("TransactionFailed " + productIdAndErrorCode);
		}

		protected void Log(string message) {
			Debug.Log(GetType().Name + ": " + message);
		}
	}
}
