/*
 * Runs a time-limited store offer screen. OnShow shows the loading indicator, sets the payment
 * source, wires an AppStoreHandler whose close action hides the screen, and requests the current
 * offer. HandleOfferLoaded fills in the prices, starts a countdown on TimeLeft and shows the
 * consumable or nonconsumable details. Buying starts the handler, waits one frame, tracks the
 * click and keeps the purchase handle; canceled, failed or timed-out responses reopen the offer.
 * Enabling pushes a back-button handler that disabling pops again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
	public class UIOfferRoot : MonoBehaviour
	{
		public GameObject LoadingIndicator;
		public GameObject Panel;
		public Text ReferencePrice;
		public Text Price;
		public Text Discount;
		public Text TimeLeft;
		public UIConsumablesOffer ConsumablesOffer;
		public UINonconsumablesOffer NonconsumablesOffer;

		OfferTicker _offerTicker;
		SMAppstoreOffer _offer;
		ICancelable _purchaseTransaction;
		AppStoreHandler                    _appStoreHandler;

		public void OnShow()
		{
			PSDebug.Log("OnShow");

			LoadingIndicator.SetActive (true);
			Panel.SetActive (false);
			ServiceLocator.Get<IAppStoreService>().Source = PaymentSource.tlo;
			_appStoreHandler = new AppStoreHandler (this, LoadingIndicator, Close, null);
			_appStoreHandler.OnAppStoreResponse = HandleAppStoreResponse;
			var api = ServiceLocator.Get<IOfferService>();
			api.GetCurrentOffer(HandleOfferLoaded, _appStoreHandler.ShowStoreInitError);
		}

		void OnEnable()
		{
			AndroidBackButton.PushBackButtonHandler (HandleCloseButtonClicked);
		}

		/// <summary>
		/// The ticker exists only after an offer has loaded, hence the null check; any pending
		/// purchase handle is also disposed and cleared.
		/// </summary>
		void OnDisable()
		{
			if (_offerTicker != null)
				_offerTicker.Dispose ();
			CleanupPurchaseTransaction();

			AndroidBackButton.PopBackButtonHandler (HandleCloseButtonClicked);
		}

		void CleanupPurchaseTransaction()
		{
			if (_purchaseTransaction != null)
			{
				_purchaseTransaction.Dispose();
				_purchaseTransaction = null;
			}
		}

		void HandleOfferLoaded(SMAppstoreOffer offer)
		{

			_offer = offer;
			_offerTicker = new OfferTicker (offer, TimeLeft);
			LoadingIndicator.SetActive (false);
			Panel.SetActive (true);
			Price.text = offer.PriceText;
			ReferencePrice.text = offer.ReferencePrice;
			// The discount shows as a percentage with Off on a second line.
			Discount.text = string.Format("{0}%\nOff", offer.Discount);

			ShowOfferDetails(offer);
		}

		void ShowOfferDetails(SMAppstoreOffer offer)
		{
			// Any GearItem among the items selects the nonconsumables panel; otherwise the
			// consumables panel shows. Only one of the two panels is ever active.
			var purchaseNonconsumables = offer.Items.Any(item => item is GearItem);

			ConsumablesOffer.gameObject.SetActive(!purchaseNonconsumables);
			NonconsumablesOffer.gameObject.SetActive(purchaseNonconsumables);

			if (purchaseNonconsumables)
			{
				NonconsumablesOffer.ShowOfferDetails(offer);
			}
			else
			{
				ConsumablesOffer.ShowOfferDetails(offer);
			}
		}

		void HandleAppStoreResponse(AppStoreResponseState state)
		{
			// Other states do nothing here.
			switch (state) {
			case AppStoreResponseState.Canceled:
			case AppStoreResponseState.Failed:
			case AppStoreResponseState.ServerTimeout:
				API.Shop.ReopenOffer(_offer);
				break;
			}		
		}

		public void HandleBuyButtonClicked()
		{
			PSDebug.Log("Buy");
			_appStoreHandler.StartPurchase();
			StartCoroutine(DoPurchase());
		}

		System.Collections.IEnumerator DoPurchase()
		{
			yield return new WaitForEndOfFrame(); // wait a frame so that the loading image is shown before the purchase dialog

			TrackingService.TrackGenericEvent(new GenericTrackingParam(GenericTrackedEventType.tlo, "buy", _offer.OfferID));
			
			// Kept so that OnDisable can dispose it.
			_purchaseTransaction = API.Shop.BuyOfferBundle(_offer, _appStoreHandler.OnPurchaseResponse);

			Audio.PlaySFX("sfx_ui_button_pos_7");
		}

		public void HandleCloseButtonClicked()
		{
			// _offer is null until the offer loads; a screen closed before that tracks no offer.
			if (_offer != null)
				TrackingService.TrackGenericEvent(new GenericTrackingParam(GenericTrackedEventType.tlo, "close", _offer.OfferID));
			
			Close();
		}

		void Close()
		{
			UICanvasController.HideElement(UIElement.TimeLimitedOffer);
		}
	}
}
