namespace PocketShooter
{
	/// <summary>
	/// The outcome of a store purchase as handed to the purchase callback.
	/// </summary>
	public enum AppStoreResponseState
	{
		Success,
		Canceled,
		Deferred,
		Failed,
		ValidationFailed,
		InAppPurchasesFailed,
		ServerTimeout
	}
}
