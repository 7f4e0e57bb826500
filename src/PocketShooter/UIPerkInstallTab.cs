using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PocketShooter
{
    // A radio-functioning tab on the Core deployment page (Primary, Secondary, Armor)
    public class UIPerkInstallTab : MonoBehaviour
    {
        private Toggle _toggle;
        private bool _settingIsOn;
        public Toggle Toggle
        {
            // The Toggle on the same GameObject is cached the first time it is read.
            get { return _toggle ?? (_toggle = gameObject.GetComponent<Toggle>()); }
        }

        public bool IsOn
        {
            get { return Toggle.isOn; }
            // A disabled Toggle would not take the new value, so it is enabled for the moment of
            // the change and then put back as it was. A tab set this way keeps the selected gear.
            set {
                var wasEnabled = Toggle.enabled; // preserve the enabled if we are disabled
                Toggle.enabled = true;
                _settingIsOn = true;
                Toggle.isOn = value;
                _settingIsOn = false;
                Toggle.enabled = wasEnabled;
            }
        }

        public Button InactiveButton;

        public EquipmentType Equipment;

        public void OnShow()
        {
            if (InactiveButton != null)
            {
                if (!ServiceLocator.Get<IGearService>().OwnsEquipment(Equipment))
                {
                    // Tabs for equipment that is not owned are locked, and the inactive button
                    // covers them instead.
                    Toggle.enabled = false;
                    InactiveButton.gameObject.SetActive(true);
                }
                else
                {
                    Toggle.enabled = true;
                    InactiveButton.gameObject.SetActive(false);
                }
            }
        }

        void OnEnable()
        {
            Toggle.onValueChanged.AddListener(OnValueChanged);
        }

        void OnDisable()
        {
            Toggle.onValueChanged.RemoveListener(OnValueChanged);
        }

        private void OnValueChanged(bool value)
        {
            // Only the tab that the player turns on changes the selected gear; the tabs that turn
            // off, or are set through IsOn, are ignored.
            if (value && !_settingIsOn)
            {
                var gearService = ServiceLocator.Get<IGearService>();
                gearService.SelectionContext.Gear = gearService.GetEquippedGear(Equipment);

                Audio.PlaySFX("sfx_ui_button_pos_7");
            }
        }
    }
}
