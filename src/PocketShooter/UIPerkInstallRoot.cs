/*
 * Drives the perk install screen. Awake adds a UIPerkTapListener. While the screen is enabled, an
 * Android back handler returns to the gear screen. OnShow runs a stats comparison against the
 * stored "old" gear definition and refreshes the remove-all button. RemoveAllPerks and AutoFill
 * act on the gear in the IGearService selection context.
 */
using UnityEngine;

namespace PocketShooter
{
    public class UIPerkInstallRoot : MonoBehaviour
    {
        private UIRemoveAllPerks _removeButton;

        /// <summary>
        /// This looks up the button lazily, including inactive children, and keeps the first one
        /// found. While none is found, the search repeats on every access.
        /// </summary>
        private UIRemoveAllPerks removeButton
        {
            get
            {
                if (_removeButton == null)
                {
                    var list = GetComponentsInChildren<UIRemoveAllPerks>(true);
                    if (list != null && list.Length > 0)
                    {
                        _removeButton = list[0];
                    }
                }
                return _removeButton;
            }
        }

        void Awake()
        {
            this.AddComponent<UIPerkTapListener>();
        }

        public void OnEnable()
        {
            // The handler pushed here is popped in OnDisable with the same delegate, so the push
            // and pop stay paired.
            AndroidBackButton.PushBackButtonHandler(HandleBackButtonPressed);
        }

        public void OnDisable()
        {
            AndroidBackButton.PopBackButtonHandler(HandleBackButtonPressed);
        }

        /// <summary>
        /// Close the menu when the back button is pressed.
        /// </summary>
        private void HandleBackButtonPressed()
        {
            ReturnToGearScreen();
        }

        public void OnShow()
        {
            ShowUpdatedStatsIfGearIsUpdated();

            // update the remove button
            if (removeButton != null)
            {
                removeButton.UpdateRemoveButton();
            }
            else
            {
                PSDebug.LogWarning("Lookup of remove button failed");
            }
        }

        public void RemoveAllPerks()
        {
            API.Gear.RemoveAllPerks(ServiceLocator.Get<IGearService>().SelectionContext.Gear);

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }

        public void AutoFill()
        {
            API.Gear.AutoFillPerks(ServiceLocator.Get<IGearService>().SelectionContext.Gear);

            Audio.PlaySFX("sfx_ui_button_pos_7");
        }

        public void ReturnToGearScreen()
        {
            UICanvasController.ShowElement(UIElement.GearScreen);

            Audio.PlaySFX("sfx_ui_button_pos_2");
        }

        private void ShowUpdatedStatsIfGearIsUpdated()
        {
            var gearService = ServiceLocator.Get<IGearService>();
            // The comparison coroutine runs on this component, so deactivating this object stops
            // it.
            var coroutine = UIHelper.CompareGearStatsAndCleanup(
                gearService.GetStoredGearDefinition("old"),
                GetComponentsInChildren<UIInfoElementBase>(true));
            StartCoroutine(coroutine);
        }
    }
}
