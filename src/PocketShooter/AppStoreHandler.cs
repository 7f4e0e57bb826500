using System;

using Alsanor.InAppPurchase;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Runs a store purchase for a screen: the loading object shows while the purchase is under
    /// way, then a popup tells its outcome (none for a cancelled one), and a successful purchase
    /// runs the success action and closes the screen. OnAppStoreResponse hears every outcome.
    /// </summary>
    public class AppStoreHandler
    {
        public Action<AppStoreResponseState> OnAppStoreResponse = state => { };

        private readonly GameObject _loading;
        private readonly Action _close;
        private readonly Action<IAppStoreBundle> _success;

        /// <summary>
        /// The owner is the screen the purchase is made from.
        /// </summary>
        public AppStoreHandler(MonoBehaviour owner, GameObject loading, Action close, Action<IAppStoreBundle> success)
        {
            _loading = loading;
            _close = close;
            _success = success;
        }

        /// <summary>
        /// The store could not load its products: the error popup shows and the screen stays.
        /// </summary>
        public void ShowStoreInitError(ProductQueryState state)
        {
            PSDebug.LogWarning("AppStoreHandler: store init error {0}", state);
            UIPopupController.ShowOneButtonPopup(UIPopupElementOne.AppStoreInitError, false, false);
        }

        public void StartPurchase()
        {
            _loading.SetActive(true);
        }

        public void OnPurchaseResponse(AppStoreResponseState state, IAppStoreBundle bundle)
        {
            _loading.SetActive(false);
            OnAppStoreResponse(state);

            switch (state)
            {
                case AppStoreResponseState.Success:
                    UIPopupController.ShowOneButtonPopup(UIPopupElementOne.AppStorePurchaseSuccess, false, false);
                    if (_success != null)
                    {
                        _success(bundle);
                    }
                    _close();
                    break;
                case AppStoreResponseState.Canceled:
                    break;
                case AppStoreResponseState.Deferred:
                    UIPopupController.ShowOneButtonPopup(UIPopupElementOne.AppStorePurchaseDeferred, false, false);
                    break;
                case AppStoreResponseState.ServerTimeout:
                    UIPopupController.ShowOneButtonPopup(UIPopupElementOne.AppStoreServerTimeout, false, false);
                    break;
                default:
                    UIPopupController.ShowOneButtonPopup(UIPopupElementOne.AppStorePurchaseError, false, false);
                    break;
            }
        }
    }
}
