/*
 * Shows either a remove-all button or a blocker, depending on whether the selected gear has
 * occupied slots, and re-evaluates when perks or the selected gear change. Clicking the blocker
 * shows a tooltip; clicking the button forwards to the perk install root.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter {
public class UIRemoveAllPerks : MonoBehaviour {
    public Button Blocker;
    public Button RemoveButton;
    public UIPerkInstallRoot PerkInstallRoot;

    void OnValidate() {
        PSAssert.IsNotNull(Blocker);
        PSAssert.IsNotNull(RemoveButton);
        PSAssert.IsNotNull(PerkInstallRoot);
    }

    /// <summary>
    /// Handlers exist only while enabled, and OnEnable itself does not refresh, so changes made
    /// while disabled show only after the next event or an external UpdateRemoveButton call.
    /// </summary>
    void OnEnable() {
        var service = ServiceLocator.Get<IGearService>();
        service.PerksChanged += HandlePerksChanged;
        service.SelectionContext.GearChanged += HandleGearChanged;
    }

    void OnDisable() {
        var service = ServiceLocator.Get<IGearService>();
        service.PerksChanged -= HandlePerksChanged;
        service.SelectionContext.GearChanged -= HandleGearChanged;
    }

    void HandlePerksChanged(SMGear gear) {
        UpdateRemoveButton();
    }

    void HandleGearChanged(SMGear gear) {
        UpdateRemoveButton();
    }

    public void UpdateRemoveButton() {
        var gear = ServiceLocator.Get<IGearService>().SelectionContext.Gear;
        // For example, gear with 0 occupied slots activates Blocker and hides RemoveButton; 2
        // occupied slots does the opposite.
        var isBlocking = gear.OccupiedSlots <= 0;
        Blocker.gameObject.SetActive(isBlocking);
        RemoveButton.gameObject.SetActive(!isBlocking);
    }

    public void HandleBlockerClicked() {
        UITooltipDispatcher.ShowTooltip(Localization.TOOLTIP_REMOVE_ALL_DISABLED, 
                GetComponent<RectTransform>(), 
                UITooltipSize.Small, UITooltipOffset.Down, 70);
    }

    public void HandleRemoveButtonClicked() {
        PerkInstallRoot.RemoveAllPerks();
    }
}
}
