namespace Alsanor.InAppPurchase {
	/// <summary>
	/// The iOS store, through the native iOS billing plugin (see NativeStore).
	/// </summary>
	public class AppleStore : NativeStore {

		public AppleStore(string callbackGameObjectName) : base(callbackGameObjectName) {
		}

		public void TransactionSucceeded(string transactionId) {
			Log("TransactionSucceeded " + transactionId);
		}

		public void TransactionDeferred(string productId) {
			Log("TransactionDeferred " + productId);
		}
	}
}
