using System;
using Alsanor.InAppPurchase;

namespace PocketShooter
{
	/// <summary>
	/// A pending product-load request: passes the store's answer on to its success or error
	/// action, and does nothing once disposed (cancelled).
	/// </summary>
	public class DisposableCallback : DisposableObject
	{
		private readonly Action<Product[]> _success;
		private readonly Action<ProductQueryState> _error;

		public DisposableCallback(Action<Product[]> success, Action<ProductQueryState> error)
		{
			_success = success;
			_error = error;
		}

		public void OnSuccess(Product[] products)
		{
			if (!IsDisposed)
			{
				_success.Invoke(products);
			}
		}

		public void OnError(ProductQueryState state)
		{
			if (!IsDisposed)
			{
				_error.Invoke(state);
			}
		}
	}
}
