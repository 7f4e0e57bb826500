/*
 * Drives the main menu's tab bar: the toggles open their screens through UICanvasController, and
 * the settings and admin buttons show or toggle their own elements. Listeners are added in
 * OnEnable and removed in OnDisable. Flow runs both ways: a user turning a tab on flushes game
 * state and shows that tab's screen, while screens shown from elsewhere arrive through
 * OnElementShown and switch the matching tab on with _followingShownElement set, so
 * OnToggleStateChanged only records it as current. _currentToggleButton tracks the last tab
 * handled, so reselecting it plays a negative sound instead of reopening the screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    public class UIMainMenu : MonoBehaviour
    {

        [SerializeField]
        public Graphic MenuContainer;

        [SerializeField]
        public Button Admin;

        [SerializeField]
        public Button Settings;

        [SerializeField]
        public ToggleGroup ToggleGroup;

        [SerializeField]
        public Toggle MapToggleButton;

        [SerializeField]
        public Toggle GearToggleButton;

        [SerializeField]
        public Toggle CraftingToggleButton;

        [SerializeField]
        public Toggle ShopToggleButton;

        [SerializeField]
        public Toggle TournamentToggleButton;

        private void OnValidate()
        {
            // Editor-time checks of the serialized references; MenuContainer is the only one
            // asserted without a message.
            PSAssert.IsNotNull(MenuContainer);
            PSAssert.IsNotNull(Admin, "MainMenu -> Admin is not assigned");
            PSAssert.IsNotNull(Settings, "MainMenu -> Settings is not assigned");
            PSAssert.IsNotNull(ToggleGroup, "MainMenu -> ToggleGroup is not assigned");
            PSAssert.IsNotNull(MapToggleButton, "MainMenu -> MapToggleButton is not assigned");
            PSAssert.IsNotNull(GearToggleButton, "MainMenu -> GearToggleButton is not assigned");
            PSAssert.IsNotNull(CraftingToggleButton, "MainMenu -> CraftingToggleButton is not assigned");
            PSAssert.IsNotNull(ShopToggleButton, "MainMenu -> ShopToggleButton is not assigned");
            PSAssert.IsNotNull(TournamentToggleButton, "MainMenu -> TournamentToggleButton is not assigned");

        }

        /// <summary>
        /// Last tab handled; set to the map tab in Awake and compared in OnToggleStateChanged to
        /// detect reselection.
        /// </summary>
        private Toggle _currentToggleButton;
        /// <summary>
        /// True only while HandleElementShown is setting a tab's isOn.
        /// </summary>
        private bool _followingShownElement;

        void Awake()
        {
            // The map tab starts as current, so a first click on it counts as a reselection.
            _currentToggleButton = MapToggleButton;
            // The admin (cheat) button is shown only outside the production environment.
            Admin.gameObject.SetActive(Config.Enviroment != EnvironmentType.production);
            Audio.PlayMusic("sfx_bgm_menu");
        }

        void OnEnable()
        {
            Admin.onClick.AddListener(OnCheatClick);
            Settings.onClick.AddListener(OnSettingsClick);

            MapToggleButton.onValueChanged.AddListener(OnToggleStateChanged);
            GearToggleButton.onValueChanged.AddListener(OnToggleStateChanged);
            CraftingToggleButton.onValueChanged.AddListener(OnToggleStateChanged);
            ShopToggleButton.onValueChanged.AddListener(OnToggleStateChanged);
            TournamentToggleButton.onValueChanged.AddListener(OnToggleStateChanged);
            
            // Subscribed here and removed in OnDisable, so a disabled menu does not react to
            // screens shown elsewhere.
            UICanvasController.Instance.OnElementShown += HandleElementShown;
        }

        void OnDisable()
        {
            Admin.onClick.RemoveListener(OnCheatClick);
            Settings.onClick.RemoveListener(OnSettingsClick);

            MapToggleButton.onValueChanged.RemoveListener(OnToggleStateChanged);
            GearToggleButton.onValueChanged.RemoveListener(OnToggleStateChanged);
            CraftingToggleButton.onValueChanged.RemoveListener(OnToggleStateChanged);
            ShopToggleButton.onValueChanged.RemoveListener(OnToggleStateChanged);
            TournamentToggleButton.onValueChanged.RemoveListener(OnToggleStateChanged);
            
            // The controller instance may be null at teardown, so the event is unsubscribed only
            // while it still exists.
            if(UICanvasController.Instance != null)
            {
                UICanvasController.Instance.OnElementShown -= HandleElementShown;
            }
        }

        public void OnToggleStateChanged(bool isOn)
        {
            // Switching tabs in a group raises false for the old toggle and true for the new one;
            // only the true call is handled.
            if(!isOn)
            {
                return;
            }

            // All five toggles share this one listener, so the group's active toggle is read
            // instead of knowing which toggle raised the event.
            var newToggle = ToggleGroup.Active();

            // A tab turned on for a screen shown elsewhere only becomes current; its screen stays.
            if(_followingShownElement)
            {
                _currentToggleButton = newToggle;
                return;
            }

            //play click sound for re-selecting an active item
            if(newToggle == _currentToggleButton)
            {
                Audio.PlaySFX("sfx_ui_button_neg_1");
                return;
            }

            // Game state is flushed and the tab made current before the branch, so both also
            // happen when the tournament maintenance popup appears instead of a screen.
            ServiceLocator.Get<GameStateService>().Flush();
            _currentToggleButton = newToggle;

            if(newToggle == MapToggleButton)
            {
                // Map, crafting, shop and tournament screens reset the gear selection to Primary;
                // the gear tab keeps the current selection.
                UIGearRoot.SelectedEquipmentType(EquipmentType.Primary);
                UICanvasController.ShowElement(UIElement.MissionSelection);
            }
            else if(newToggle == GearToggleButton)
            {
                UICanvasController.ShowElement(UIElement.GearScreen);
            }
            else if(newToggle == CraftingToggleButton)
            {
                UIGearRoot.SelectedEquipmentType(EquipmentType.Primary);
                UICanvasController.ShowElement(UIElement.Crafting);
            }
            else if(newToggle == ShopToggleButton)
            {
                UIGearRoot.SelectedEquipmentType(EquipmentType.Primary);
                UICanvasController.ShowElement(UIElement.ShopEntrance);
            }
            else if(newToggle == TournamentToggleButton)
            {
                TournamentService tournamentService = ServiceLocator.Get<TournamentService>();
                // In maintenance only a popup appears; otherwise non-tournament users get sign-up
                // and registered users get the division ranking.
                if(tournamentService.InMaintenance == true)
                {
                    UIPopupController.ShowOneButtonPopup(UIPopupElementOne.TournamentInMaintenance, false, false);
                }
                else
                {
                    UIGearRoot.SelectedEquipmentType(EquipmentType.Primary);
                    if(!tournamentService.IsTournamentUser)
                    {
                        UICanvasController.ShowElement(UIElement.TournamentSignUp);
                    }
                    else
                    {
                        UICanvasController.ShowElement(UIElement.DivisionRanking);
                    }

                }

            }
            else
            {
                PSAssert.Fail("unhandled main menu toggle");
            }

            // The positive click sound follows whichever branch ran, including the maintenance
            // popup.
            Audio.PlaySFX("sfx_ui_button_pos_7");
        }

        public void OnCheatClick()
        {
            UICanvasController.ToggleElement(UIElement.Cheat);
        }

        public void OnSettingsClick()
        {
            UICanvasController.ShowElement(UIElement.Settings, true);
            Audio.PlaySFX("sfx_ui_button_pos_7");

        }

        private void HandleElementShown(UIElement uiElement)
        {
            // Maps each screen, including sub-screens such as perk install or shop gear type, back
            // to the tab that owns it. Setting isOn raises OnToggleStateChanged only when the
            // value actually changes, and then only makes that tab current.
            _followingShownElement = true;
            switch(uiElement)
            {
                case UIElement.MissionSelection:
                case UIElement.Map:
                    MapToggleButton.isOn = true;
                    break;
                case UIElement.GearScreen:
                case UIElement.PerkInstall:
                case UIElement.PerkFusion:
                    GearToggleButton.isOn = true;
                    break;
                case UIElement.ShopEntrance:
                case UIElement.ShopGearType:
                    ShopToggleButton.isOn = true;
                    break;
                case UIElement.Crafting:
                    CraftingToggleButton.isOn = true;
                    break;
                case UIElement.TournamentSignUp:
                case UIElement.DivisionRanking:
                    TournamentToggleButton.isOn = true;
                    break;
                default:
                    break;
            }
            // Cleared after the switch so later user clicks take the full path; this relies on
            // isOn raising OnToggleStateChanged synchronously. Elements not listed leave every tab
            // as it was.
            _followingShownElement = false;
        }

        public void OnTournamentLockedClick()
        {
            // With a popup already open the teaser is not stacked, and only the alternate click
            // sound plays.
            if(!UIPopupController.IsPopupVisible)
            {
                UIPopupController.ShowTournamentInfoPopup(UIPopupElementOne.TournamentTeaser);
                Audio.PlaySFX("sfx_ui_button_pos_7");
                // Logs a tournament teaser event tagged with the main menu as its source.
                TrackingService.TrackGenericEvent(new GenericTrackingParam(GenericTrackedEventType.tournament, "teaser", "main_menu"));
            }
            else
            {
                Audio.PlaySFX("sfx_ui_button_pos_2");
            }
        }

    }
}
