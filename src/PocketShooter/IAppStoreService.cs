/*
 * Store product loading through callbacks: each load returns an ICancelable handle and reports
 * failure as a ProductQueryState, while Source holds the current PaymentSource.
 */
using System;
using System.Collections.Generic;
using Alsanor.InAppPurchase;

namespace PocketShooter
{
	public interface IAppStoreService : IService
	{
        ICancelable LoadAppStoreBundles (Action<List<SMAppStoreBundle>> success, Action<ProductQueryState> error);
        /// <summary>
        /// Unlike bundle loading, the error callback here is optional.
        /// </summary>
        ICancelable LoadAppStoreOffers(Action<List<SMAppstoreOffer>> success, Action<ProductQueryState> error = null);
        
        PaymentSource Source { get; set; }
	}
}
