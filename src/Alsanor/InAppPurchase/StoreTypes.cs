/*
 * Defines the data and callback contract for an in-app store. A caller assigns its handlers
 * through the write-only properties of IStore, starts the store with Setup and then calls
 * Purchase. The store reports loaded products together with a ProductQueryState. Before finishing
 * a transaction it asks a handler, which answers through a promise of bool. It then reports the
 * purchase as succeeded, deferred, cancelled or failed, and a failure carries a
 * TransactionErrorCode.
 */
namespace Alsanor.InAppPurchase
{
    public struct AppleProduct
    {
        public string productId;
        public string title;
        public string description;
        /// <summary>
        /// The numeric price is kept beside its display text, and a float cannot hold every decimal
        /// price exactly.
        /// </summary>
        public float priceAmount;
        public string currencyCode;
        public string priceText;
    }

    public struct AppleTransaction
    {
        public string transactionId;
        public string productId;
        public string receiptInBase64;
    }

    public interface IStore
    {
        /// <summary>
        /// Every handler property is set-only, so code holding an IStore can assign a handler but
        /// never read it back.
        /// </summary>
        ProductsLoadedEventHandler ProductsLoadedEvent { set; }
        ShouldFinishTransactionEventEventHandler ShouldFinishTransactionEvent { set; }
        TransactionSucceededEventHandler TransactionSucceededEvent { set; }
        TransactionDeferredEventHandler TransactionDeferredEvent { set; }
        TransactionCancelledEventHandler TransactionCancelledEvent { set; }
        TransactionFailedEventHandler TransactionFailedEvent { set; }

        void Setup(StoreInitData data);
        void Purchase(string productId);

        Product[] products { get; }
        ProductQueryState queryState { get; }
    }

    /// <summary>
    /// InProgress is 0, so the default value of this enum reads as a query still in progress.
    /// </summary>
    public enum ProductQueryState
    {
        InProgress = 0,
        Success = 1,
        LessThanExpected = 2,
        PaymentIsDisabled = 3,
        Failed = 4,
    }

    public delegate void ProductsLoadedEventHandler(Product[] products, ProductQueryState state);

    public delegate Promises.Promise<bool> ShouldFinishTransactionEventEventHandler(Transaction transaction);

    public delegate void TransactionCancelledEventHandler(string productId);

    public delegate void TransactionDeferredEventHandler(string productId);

    /// <summary>
    /// Named values start at 1, so default(TransactionErrorCode), which is 0, matches no member.
    /// </summary>
    public enum TransactionErrorCode
    {
        ProductNotAvailable = 1,
        PaymentNotAllowed = 2,
        ValidationError = 3,
        Unknown = 4,
    }

    public delegate void TransactionFailedEventHandler(string productId, TransactionErrorCode errorCode);

    public delegate void TransactionSucceededEventHandler(string productId);
}
