/*
 * Defines store identifiers and the product, transaction and setup data that stores share, plus a
 * static factory that creates one store. GetStore builds a persistent GameObject named
 * PaymentGameObject and picks the store by runtime platform. For Apple and Google it attaches the
 * matching behaviour, links it to the store and passes the object's name to the store constructor.
 */
using UnityEngine;
using System;

namespace Alsanor.InAppPurchase {
	public enum StoreId {
		StubStore,
		AppleStore,
		GooglePlayStore,
		AmazonStore,
		Steam
	}

	public class Product {
		public string productId;
		public string title;
		public string description;
		public float priceAmount;
		public string currencyCode;
		public string priceText;	// currency symbol appended
	}

	public class Transaction {
		public StoreId storeId;
		public string transactionId;
		public string productId;
		public string receiptInBase64;	// iOS
		public string signature; 	// Google Android
	}


	public static class Store {
		private const string GameObjectName = "PaymentGameObject";

		private static GameObject _callbackGameObject;
		/// <summary>
		/// Cached after the first GetStore call and returned unchanged by later calls, so
		/// forceStubStore only takes effect on that first call.
		/// </summary>
		private static IStore store;

		public static IStore GetStore(bool forceStubStore = false) {
			if (store == null) {

				_callbackGameObject = new GameObject(GameObjectName);
				GameObject.DontDestroyOnLoad(_callbackGameObject);
				
				if (forceStubStore) {
					store = new StubStore(String.Empty);
				} else { 

					// create an instance of the platform specific store 
					if (Application.platform == RuntimePlatform.IPhonePlayer) {
						// AddComponent runs the behaviour's Awake before store is assigned below.
						// Awake only marks the object persistent, so this order works.
						AppleStoreBehaviour storeBehaviour = (AppleStoreBehaviour)_callbackGameObject.AddComponent(typeof(AppleStoreBehaviour));
						store = new AppleStore(GameObjectName);
						storeBehaviour.store = (AppleStore) store;
					} else if (Application.platform == RuntimePlatform.Android) {
						GooglePlayStoreBehaviour storeBehaviour = (GooglePlayStoreBehaviour)_callbackGameObject.AddComponent(typeof(GooglePlayStoreBehaviour));
						store = new GooglePlayStore(GameObjectName);
						storeBehaviour.store = (GooglePlayStore) store;
					} else {
						// Any other platform, such as the editor, gets the stub store.
						store = new StubStore(String.Empty);
					}
				}
			}

			return store;
		}
	}

	public class StoreInitData {
		public string[] productIds { get; set; }
		public string publicKey { get; set; }
		public string appUserName { get; set; }
	}
}
