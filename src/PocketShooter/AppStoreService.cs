/*
 * Gets in-app products from a store, turns them into gem bundles and offers built from the IAP
 * definitions, and runs purchases through to a server receipt check. Setup picks the store, and
 * each load request queues a DisposableCallback in _loadedCallbacks and asks the store to set up
 * again. OnProductsLoaded caches _products, then answers and clears every queued request. A
 * purchase stores one TransactionCallback in _currentTransactionCallback, and the first store
 * outcome that reaches it invokes it and clears the field. OnShouldFinishTransaction grants the
 * bundle at once, sends the receipt to the backend and rolls the game state back unless the
 * backend answers "ok".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using Alsanor.InAppPurchase;


namespace PocketShooter
{
	public class AppStoreService : AbstractService, IAppStoreService
	{
		/// <summary>
		/// Setup passes the negation of this flag to Store.GetStore, and while it is false
		/// CreateGemsBundle shows the definitions' dummy price tags instead of store prices.
		/// </summary>
		public static bool Enabled = true;

		/// <summary>
		/// Stays null until a query ends in Success or LessThanExpected; OnShouldFinishTransaction
		/// resolves false while it is null.
		/// </summary>
		private Product[] _products;
		private IStore _store;
		/// <summary>
		/// Holds at most one pending purchase; BuyBundle overwrites it without invoking the
		/// previous callback, and TransactionCallback disposal sets it back to null.
		/// </summary>
		private TransactionCallback _currentTransactionCallback;
		/// <summary>
		/// Every request added here is answered once by the next OnProductsLoaded and then removed.
		/// </summary>
		private readonly List<DisposableCallback> _loadedCallbacks = new List<DisposableCallback>();
		private BackendConnection _backend;
		private IDisposable _storeHandler;

		private static string PublicKey
		{
			get
			{
				if (Config.Enviroment == EnvironmentType.production)
				{
					return "YOUR_PRODUCTION_STORE_PUBLIC_KEY";
				}

				return "YOUR_DEVELOPMENT_STORE_PUBLIC_KEY";
			}
		}

		public PaymentSource Source { get; set; }

		public AppStoreService(BackendConnection connection)
		{
			_backend = connection;
		}

		/// <summary>
		/// The null check and reset make a second dispose skip the store handler.
		/// </summary>
		protected override void DisposeManagedResources()
		{
			base.DisposeManagedResources();

			if (_storeHandler != null)
			{
				_storeHandler.Dispose();
				_storeHandler = null;
			}
		}

		/// <summary>
		/// Must run before any load or purchase, because every later call goes through _store; the
		/// load it starts only logs its result and triggers the first product query.
		/// </summary>
		public void Setup()
		{
			var store = Store.GetStore(!Enabled);

			_storeHandler = new DisposableStoreHandler(this, store);

			_store = store;

			LoadAppStoreBundles(
				bundles =>
				{
					PSDebug.Log("AppStoreService: loaded bundles from appstore");
				},
				queryState =>
				{
					switch (queryState)
					{
						case ProductQueryState.Failed:
							{
								PSDebug.Log("AppStoreService: error loading products {0}", queryState);
								break;
							}
						default:
							{
								PSDebug.LogError("AppStoreService: error loading products {0}", queryState);
								break;
							}
					}
				});
		}

		/// <summary>
		/// Every call sets the store up again with the full product ID list, so each request is
		/// answered by whichever query result arrives next, not by a cached list.
		/// </summary>
		public ICancelable LoadAppStoreBundles(Action<List<SMAppStoreBundle>> success, Action<ProductQueryState> error)
		{
			var callback = new DisposableCallback(
				products =>
				{
					success.Invoke(InitializeBundles(products));
				},
				state =>
				{
					error.Invoke(state);
				});

			_loadedCallbacks.Add(callback);

			InitializeStore();

			return callback;
		}

		public ICancelable LoadAppStoreOffers(Action<List<SMAppstoreOffer>> success, Action<ProductQueryState> error = null)
		{
			// A missing error handler becomes a no-op, so the lambda below can invoke it without a
			// null check.
			error = error ?? (a => { });
			var callback = new DisposableCallback(
				products =>
				{
					success.Invoke(InitializeOffers(products));
				},
				state =>
				{
					error.Invoke(state);
				});

			_loadedCallbacks.Add(callback);

			InitializeStore();

			return callback;
		}

		private void InitializeStore()
		{
			_store.Setup(new StoreInitData
			{
				publicKey = PublicKey,
				productIds = GetProductIDs()
			});
		}

		public ICancelable BuyOfferBundle(string bundleID, Action<AppStoreResponseState, IAppStoreBundle> callback)
		{
			// Resolves the bundle definition ID to its store product ID and builds the bundle from
			// the loaded products; the assert fires when that product or its definition is absent.
			IAppStoreBundle bundle = BundleForAppStoreID(Definitions.IAPBundles.GetByID(bundleID).AppStoreID());
			PSAssert.IsNotNull(bundle);
			return BuyBundle(bundle.AppStoreID, callback);
		}

		public ICancelable BuyGemsBundle(string bundleID, Action<AppStoreResponseState, IAppStoreBundle> callback)
		{
			IAppStoreBundle bundle = BundleForAppStoreID(Definitions.IAP.GetByID(bundleID).AppStoreID());
			PSAssert.IsNotNull(bundle);
			// Only gem purchases are tracked as a product selection before the store purchase
			// starts.
			TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ProductSelected(bundle.ShortBundleID));
			return BuyBundle(bundle.AppStoreID, callback);
		}

		private ICancelable BuyBundle(string appStoreID, Action<AppStoreResponseState, IAppStoreBundle> callback)
		{
			PSDebug.Log("BuyBundle: {0}", appStoreID);
			_currentTransactionCallback = new TransactionCallback(this, callback);
			_store.Purchase(appStoreID);
			return _currentTransactionCallback;
		}

		private List<SMAppStoreBundle> InitializeBundles(Product[] products)
		{
			// Inner join: store products with no gem definition and definitions with no store
			// product are both dropped.
			return products.Join(Definitions.IAP.All, p => p.productId, b => b.AppStoreID(), (p, b) => CreateGemsBundle(p, b))
				.ToList();
		}

		private List<SMAppstoreOffer> InitializeOffers(Product[] products)
		{
			// Offers are matched to their bundle definition by bundle_id, and those pairs to store
			// products by store ID, so an offer whose bundle has no loaded product is dropped and
			// two offers on one bundle give two entries.
			var bundleAndOffers = Definitions.IAPOffers.All.Join(Definitions.IAPBundles.All,
				offer => offer.bundle_id,
				bundle => bundle.ID(),
				(offer, bundle) => new { offer, bundle });

			return bundleAndOffers.Join(products, a => a.bundle.AppStoreID(), product => product.productId,
				(a, product) => CreateOffer(product, a.offer, a.bundle))
				.ToList();
		}

		private SMAppStoreBundle CreateGemsBundle(Product product, IAPDefinition bundle)
		{
			var dummy = !Enabled || _store is StubStore;

			// With a dummy tag of "1.99", the text becomes "1.99 €" and the price 1.99f; the
			// currency still comes from the product.
			string priceText = dummy ? bundle.DummyPriceTag() + " €" : product.priceText;
			// The tag is read with a dot as the decimal separator, whatever the current culture.
			float price = dummy ? Convert.ToSingle(bundle.DummyPriceTag(), System.Globalization.CultureInfo.InvariantCulture) : product.priceAmount;

			SMAppStoreBundle appStoreBundle = new SMAppStoreBundle();
			appStoreBundle.AppStoreID = product.productId;
			appStoreBundle.BundleID = bundle.ID();
			appStoreBundle.Decoration = bundle.Decoration();
			appStoreBundle.Name = bundle.ItemName();
			appStoreBundle.NumGems = bundle.NumGems();
			appStoreBundle.PriceText = priceText;
			appStoreBundle.Price = price;
			appStoreBundle.Currency = product.currencyCode;
			appStoreBundle.Hidden = bundle.IsHidden();

			return appStoreBundle;
		}

		/// <summary>
		/// Reads item and amount as parallel arrays by index and skips empty IDs. If amount is 3
		/// and CreateItem returns an item whose Amount is 1, the inner loop adds two single items,
		/// giving three entries; when Amount already reaches amount, only the first item is added.
		/// </summary>
		private List<Item> CreateItems(IAPBundle bundle)
		{
			var items = new List<Item>();

			for (int i = 0; i < bundle.item.Length; i++)
			{
				string id = bundle.item[i];

				if (string.IsNullOrEmpty(id)) continue;

				int amount = bundle.amount[i];

				Item item = Inventory.CreateItem(id, amount);

				items.Add(item);

				for (int j = item.Amount; j < amount; j++)
				{
					items.Add(Inventory.CreateItem(id, 1));
				}
			}

			PSDebug.Log("Created items for {0}: {1}", bundle.ID(), items.ToDebugString());
			return items;
		}

		private SMAppstoreOffer CreateOffer(Product product, IAPOffer offer, IAPBundle bundle)
		{
			PSDebug.Log("Create offer for bundle {0}", bundle);
			var items = CreateItems(bundle);

			SMAppstoreOffer appStoreOffer = new SMAppstoreOffer();
			appStoreOffer.AppStoreID = product.productId;
			appStoreOffer.BundleID = bundle.ID();
			appStoreOffer.Items = items;
			appStoreOffer.OfferID = offer.ID();
			appStoreOffer.Name = offer.name;
			appStoreOffer.TagLine = offer.tag_line;
			appStoreOffer.ReferencePrice = bundle.GetReferencePrice(product.currencyCode);
			appStoreOffer.Discount = bundle.discount;
			appStoreOffer.PriceText = product.priceText;
			appStoreOffer.Price = product.priceAmount;
			appStoreOffer.Currency = product.currencyCode;
			appStoreOffer.Image = bundle.image;

			return appStoreOffer;
		}

		/// <summary>
		/// Has the same pricing and items as CreateOffer but none of the offer's name, tag line or
		/// image; BundleForAppStoreID uses it on the purchase path.
		/// </summary>
		private SMAppstoreOfferBundle CreateOfferBundle(Product product, IAPBundle bundle)
		{
			PSDebug.Log("Create offer for bundle {0}", bundle);
			var items = CreateItems(bundle);

			SMAppstoreOfferBundle appStoreOffer = new SMAppstoreOfferBundle();
			appStoreOffer.AppStoreID = product.productId;
			appStoreOffer.BundleID = bundle.ID();
			appStoreOffer.Items = items;
			appStoreOffer.ReferencePrice = bundle.GetReferencePrice(product.currencyCode);
			appStoreOffer.Discount = bundle.discount;
			appStoreOffer.PriceText = product.priceText;
			appStoreOffer.Price = product.priceAmount;
			appStoreOffer.Currency = product.currencyCode;

			return appStoreOffer;
		}

		private static string[] GetProductIDs()
		{
			// Distinct stops an ID that appears in both definition lists from being requested
			// twice.
			return Definitions.IAP.All
				.Select(bundle => bundle.AppStoreID())
				.Concat(Definitions.IAPBundles.All.Select(bundle => bundle.AppStoreID()))
				.Distinct()
				.ToArray();
		}

		/// <summary>
		/// Gem definitions win over bundle definitions that share a store ID; when the product was
		/// not loaded or no definition matches, the error is logged and null returned.
		/// </summary>
		private IAppStoreBundle BundleForAppStoreID(string appStoreID)
		{
			var product = _products.FirstOrDefault(p => p.productId == appStoreID);

			if (product != null)
			{
				var iap = Definitions.IAP.All.FirstOrDefault(c => c.AppStoreID() == appStoreID);

				if (iap != null)
				{
					return CreateGemsBundle(product, iap);
				}

				var bundle = Definitions.IAPBundles.All.FirstOrDefault(c => c.AppStoreID() == appStoreID);

				if (bundle != null)
				{
					return CreateOfferBundle(product, bundle);
				}
			}

			PSDebug.LogError("Could not create bundle for id {0}", appStoreID);
			return null;
		}

		#region IInAppPurchaseService implementation

		public void OnProductsLoaded(Product[] products, ProductQueryState queryState)
		{
			switch (queryState)
			{
				case ProductQueryState.Success:
				// LessThanExpected is handled as success, so the missing products simply produce
				// no bundles or offers.
				case ProductQueryState.LessThanExpected:
					{
						if (queryState == ProductQueryState.LessThanExpected)
						{
							PSDebug.Log("AppStoreService: got less than expected products: {0}", Convert.ToString(products));
						}

						_products = products;
						foreach (var callback in _loadedCallbacks)
						{
							callback.OnSuccess(products);
						}
						break;
					}
				default:
					{
						foreach (var callback in _loadedCallbacks)
						{
							callback.OnError(queryState);
						}
						break;
					}
			}

			// Clearing after the loop, on both branches, makes each queued request get exactly one
			// answer.
			_loadedCallbacks.Clear();
		}

		/// <summary>
		/// Receipt JSON is built inside GameStateService.Read, so the serialized user state and the
		/// store receipt, signature, price, currency and tracking query string all come from a
		/// single read.
		/// </summary>
		private string CreateReceipt(Transaction transaction, IAppStoreBundle bundle)
		{
			TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ReceiptReceived(transaction.transactionId, bundle.ShortBundleID));

			var gameState = ServiceLocator.Get<GameStateService>();

			return gameState.Read(state =>
			{
				var receipt = new AndroidReceipt
				{
					User = state.AsJson(),
					Price = bundle.Price,
					Currency = bundle.Currency,
					BundleId = bundle.BundleID,
					Receipt = transaction.receiptInBase64,
					TrackingParams = CreateTrackingParams(transaction, bundle),
					Signature = transaction.signature
				};

				return Json.Serialize(receipt.AsJson());
			});
		}

		private static string CreateTrackingParams(Transaction transaction, IAppStoreBundle bundle)
		{
			var trackingService = ServiceLocator.Get<TrackingService>();
			var trackingParams = trackingService.GetPaymentTrackingParams();

			// Gem bundles report item "gems" with their gem count, and offer bundles report their
			// bundle ID with no quantity.
			if (bundle is SMAppStoreBundle)
			{
				trackingParams["item"] = "gems";
				trackingParams["quantity"] = ((SMAppStoreBundle)bundle).NumGems;
			}
			else if (bundle is SMAppstoreOfferBundle)
			{
				trackingParams["item"] = ((SMAppstoreOfferBundle)bundle).BundleID;
			}

			return WwwHelper.CreateQueryString(trackingParams);
		}

		/// <summary>
		/// Resolves false only while the service is disposed or no products are loaded; each other
		/// return resolves true, whatever the server decides.
		/// </summary>
		public Promises.Promise<bool> OnShouldFinishTransaction(Transaction transaction)
		{
			PSDebug.Log("OnShouldFinishTransaction");

			if (!IsDisposed && (_products != null))
			{
				// A transaction ID already stored in persistency resolves true at once and is not
				// granted a second time.
				if (Persistency.PeTransactions.ContainsTransaction(transaction.transactionId))
				{
					PSDebug.LogInfo("Duplicate transaction: {0}", transaction.transactionId);

					return Promises.Promise.WithAction(() => true);
				}

				var bundle = BundleForAppStoreID(transaction.productId);

				PSAssert.IsNotNull(bundle, "Could not find bundle for {0}", transaction.productId);

				TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ServerValidationStarted(transaction.transactionId, bundle != null ? bundle.ShortBundleID : null));

				if (bundle != null)
				{
					// The bundle is granted before the server has checked the receipt, with flushing
					// stopped meanwhile; unless the server accepts it, the state from before the grant
					// comes back (its generation going on) and flushing starts again.
					var gameStateService = ServiceLocator.Get<GameStateService>();
					// Taken before StartInAppPurchaseTransaction; reading it after the grant would
					// make a rollback keep the purchased content.
					string stateBeforeGrant = gameStateService.Read(state =>
					{
						var json = state.AsJson();
						json[GameState.GENERATION_KEY] = state.Generation;
						return Json.Serialize(json);
					});
					// Shared by the rejection and error branches; it ends the open transaction and
					// then imports the snapshot.
					Action takeBackGrant = () =>
					{
						API.Shop.EndInAppPurchaseTransation();
						gameStateService.ImportGameState((Dictionary<string, object>)Json.Deserialize(stateBeforeGrant));
					};
					PSDebug.Log("StartInAppPurchaseTransaction");
					API.Shop.StartInAppPurchaseTransaction(bundle, transaction);
					TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ProductBuyConfirmed(transaction.transactionId, bundle.ShortBundleID));

					if (_backend != null)
					{
						PSDebug.Log("Start server verification");
						// The promise resolves true whatever the server answers; only an "ok"
						// message keeps the grant.
						var task = new BackendVerifyReceiptTask(CreateReceipt(transaction, bundle));
						var executionContext = new TaskExecutionContext { Data = _backend.NewContextDict() };
						executionContext.OnSuccess = context =>
						{
							var value = context.Get<string>("BackendVerifyReceiptTask.MessageKey");
							if (value == "ok")
							{
								PSDebug.Log("Verfify OK!");
								TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ServerValidationSucceeded(transaction.transactionId, bundle.ShortBundleID));

								API.Shop.EndInAppPurchaseTransation();
							}
							else
							{
								TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ServerValidationFailed(value, transaction.transactionId, bundle.ShortBundleID));
								PSDebug.Log("Verfify not Ok: {0}", value);
								takeBackGrant();
							}
						};
						executionContext.OnError = e =>
						{
							// A failed request is reported to the game controller and rolled back
							// like a rejection.
							GameController.Instance.HandleError(e);
							takeBackGrant();
						};

						return TaskExecutor.ToPromise(task, executionContext, _ => true);
					}
					else if (Config.Enviroment != EnvironmentType.production)
					{
						// Outside production a missing backend throws here; in production the
						// grant stays and the promise resolves true.
						throw new Exception("Can't finish transaction without backend in environment: " + Config.Enviroment);
					}

					return Promises.Promise.WithAction(() => true);
				}
				// No matching bundle means nothing is granted, yet the promise still resolves
				// true.
				return Promises.Promise.WithAction(() => true);
			}

			return Promises.Promise.WithAction(() => false);
		}

		public void OnTransactionCancelled(string productId)
		{
			IAppStoreBundle bundle = BundleForAppStoreID(productId);
			PSAssert.IsNotNull(bundle, "Could not find bundle for {0}", productId);
			// Cancellation is tracked with no transaction ID, since the store passes only the
			// product ID.
			TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ProductBuyCancelled(null, bundle != null ? bundle.ShortBundleID : null));
			PSDebug.Log("OnTransactionCancelled {0}", productId);
			var callback = _currentTransactionCallback;
			if (callback != null)
			{
				callback.Execute(AppStoreResponseState.Canceled, BundleForAppStoreID(productId));
			}
		}

		public void OnTransactionDeferred(string productId)
		{
			PSDebug.Log("OnTransactionDeferred {0}", productId);
			var callback = _currentTransactionCallback;
			if (callback != null)
			{
				callback.Execute(AppStoreResponseState.Deferred, BundleForAppStoreID(productId));
			}
		}

		public void OnTransactionFailed(string productId, TransactionErrorCode errorCode)
		{
			IAppStoreBundle bundle = BundleForAppStoreID(productId);
			PSAssert.IsNotNull(bundle, "Could not find bundle for {0}", productId);
			// Error codes not listed here are only logged, with no tracking event.
			switch (errorCode)
			{
				case TransactionErrorCode.ProductNotAvailable:
				case TransactionErrorCode.PaymentNotAllowed:
					{
						TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ProductBuyCancelled(errorCode.ToString(), bundle != null ? bundle.ShortBundleID : null));
						break;
					}
				case TransactionErrorCode.ValidationError:
				case TransactionErrorCode.Unknown:
					{
						TrackingService.TrackPaymentAction(TrackPaymentActionVOFactory.ServerValidationFailed(errorCode.ToString(), productId, bundle != null ? bundle.ShortBundleID : null));
						break;
					}
			}

			PSDebug.LogError("OnTransactionFailed {0}: {1}", productId, errorCode);
			var callback = _currentTransactionCallback;
			if (callback != null)
			{
				// Only ValidationError maps to ValidationFailed; every other code reports
				// InAppPurchasesFailed.
				var state = (errorCode == TransactionErrorCode.ValidationError) ? AppStoreResponseState.ValidationFailed : AppStoreResponseState.InAppPurchasesFailed;
				callback.Execute(state, BundleForAppStoreID(productId));
			}
		}

		public void OnTransactionSucceeded(string productId)
		{
			PSDebug.Log("OnTransactionSucceeded {0}", productId);
			var callback = _currentTransactionCallback;
			if (callback != null)
			{
				callback.Execute(AppStoreResponseState.Success, BundleForAppStoreID(productId));
			}
		}

		#endregion
		/// <summary>
		/// Execute does nothing once the service is disposed; otherwise it invokes the callback and
		/// then disposes itself, which clears the service's pending callback so later store events
		/// find nothing to run.
		/// </summary>
		private class TransactionCallback : DisposableObject
		{
			private readonly AppStoreService _service;
			private readonly Action<AppStoreResponseState, IAppStoreBundle> _callback;
			public TransactionCallback(AppStoreService service, Action<AppStoreResponseState, IAppStoreBundle> callback)
			{
				_service = service;
				_callback = callback;
			}

			public void Execute(AppStoreResponseState response, IAppStoreBundle bundle)
			{
				if (!_service.IsDisposed)
				{
					_callback.Invoke(response, bundle);
					Dispose();
				}
			}

			protected override void DisposeManagedResources()
			{
				_service._currentTransactionCallback = null;
			}
		}
	}
}
