namespace Alsanor.InAppPurchase {
	/// <summary>
	/// The Android store, through the native Android billing plugin (see NativeStore).
	/// </summary>
	public class GooglePlayStore : NativeStore {

		public GooglePlayStore(string callbackGameObjectName) : base(callbackGameObjectName) {
		}

		public void PaymentSucceeded(string purchaseJson) {
			Log("PaymentSucceeded " + purchaseJson);
		}

		public void TransactionSucceeded(string productId) {
			Log("TransactionSucceeded " + productId);
		}
	}
}
