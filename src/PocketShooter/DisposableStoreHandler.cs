/*
 * The store's six event slots are set with plain assignment, not +=, so creating a handler
 * replaces any handlers the store already held. Dispose then clears all six slots, even if another
 * handler has set them in the meantime.
 */
using System;
using Alsanor.InAppPurchase;

namespace PocketShooter
{
	/// <summary>
	/// Points the store's events at the service's handlers; Dispose unhooks them again.
	/// </summary>
	public class DisposableStoreHandler : IDisposable
	{
		private readonly IStore _store;

		public DisposableStoreHandler(AppStoreService service, IStore store)
		{
			_store = store;
			_store.ProductsLoadedEvent = service.OnProductsLoaded;
			_store.ShouldFinishTransactionEvent = service.OnShouldFinishTransaction;
			_store.TransactionSucceededEvent = service.OnTransactionSucceeded;
			_store.TransactionDeferredEvent = service.OnTransactionDeferred;
			_store.TransactionCancelledEvent = service.OnTransactionCancelled;
			_store.TransactionFailedEvent = service.OnTransactionFailed;
		}

		public void Dispose()
		{
			// Calling Dispose a second time just sets the same six slots to null again.
			_store.ProductsLoadedEvent = null;
			_store.ShouldFinishTransactionEvent = null;
			_store.TransactionSucceededEvent = null;
			_store.TransactionDeferredEvent = null;
			_store.TransactionCancelledEvent = null;
			_store.TransactionFailedEvent = null;
		}
	}
}
