/*
 * Fetches the current offer through callbacks with an ICancelable handle, and reports whether an
 * offer is active.
 */
using System;
using Alsanor.InAppPurchase;

namespace PocketShooter
{
	public interface IOfferService : IService
	{
        ICancelable GetCurrentOffer(Action<SMAppstoreOffer> successAction, Action<ProductQueryState> errorAction);

		bool HasActiveOffer ();
	}
}
