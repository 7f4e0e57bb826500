/*
 * Holds purchase details and turns them into a dictionary for JSON, mapping each field to a lower
 * camel-case key, with BundleId sent as "item".
 */
using System.Collections.Generic;

namespace PocketShooter
{
	public class IosReceipt
	{
		public Dictionary<string, object> User;
		public string Receipt;
		public float Price;
		public string Currency;
		public string BundleId;
		public string TransactionId;
		public string TrackingParams;

		public Dictionary<string, object> AsJson ()
		{
			return new Dictionary<string, object> {
				{ "user", User },
				{ "receipt",  Receipt },
				{ "price", Price },
				{ "currency", this.Currency },
				{ "item", BundleId },
				{ "transactionId", TransactionId },
				{ "trackingParams", TrackingParams }
			};
		}
	}
}
