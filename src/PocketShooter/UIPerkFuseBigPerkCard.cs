/*
 * Shows one perk as a large card and previews a level-up on it. Init loads the perk's small image
 * by ID, sets up the frame and mods, refreshes and activates the card. Refresh then recomputes the
 * install cost and the mod label for the current level plus the previewed amount. Refresh needs a
 * perk set, so after Reset it must wait for Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
public class UIPerkFuseBigPerkCard : MonoBehaviour
{
    public SMPerk Perk { get; private set; }
    public UIPerkMods UIPerkMods;
    public UIPerkModLabel UIPerkModLabel;

    public Text InstallCost;

    public RawImage PerkImage;
    public RawImage Frame;

    public UITextPulsate PulsateInstallPoints;
    public UITextPulsate PulsateModValue;

    bool _isBackgroundActive;
    int _previousLevel;

    void OnValidate()
    {
        PSAssert.IsNotNull(UIPerkMods);
        PSAssert.IsNotNull(UIPerkModLabel);
        PSAssert.IsNotNull(InstallCost);
        PSAssert.IsNotNull(PerkImage);
        PSAssert.IsNotNull(Frame);
        PSAssert.IsNotNull(PulsateInstallPoints);
        PSAssert.IsNotNull(PulsateModValue);
    }

    public void Init(SMPerk perk, bool isBackgroundActive, bool isFeedActive, bool isAssignActive, bool isRemoveActive)
    {
        PSAssert.Validate(perk != null, "invalid perk");
        Perk = perk;
        _isBackgroundActive = isBackgroundActive;

        PerkImage.texture = ResourceLoader.GetResource<Texture2D>("UINEW/perks_small/" + Perk.ID);

        UIPerkUtility.SetupSmallPerkFrame(perk.Stats, Frame);

        UIPerkMods.Init(perk.Stats);

        Refresh();
        gameObject.SetActive(true);
    }

    public void Reset()
    {
        Perk = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Pulsing starts only when the preview rises above the last one, for example 2 then 3. A drop
    /// such as 3 then 1 neither pulses nor resets, and 0 resets both.
    /// </summary>
    public void Refresh(int levelUpAmount = 0)
    {
        if (levelUpAmount > 0 && levelUpAmount > _previousLevel)
        {
            PulsateInstallPoints.Pulsate();
            PulsateModValue.Pulsate();
        }
        else if (levelUpAmount == 0)
        {
            PulsateInstallPoints.Reset();
            PulsateModValue.Reset();
        }

        _previousLevel = levelUpAmount;
        UpdateInstallCost( levelUpAmount );
        UpdateBackground();
        UpdatePerkModsLabel(levelUpAmount);
    }

    public void HandleLevelUpPreview(int levelUpAmount)
    {
        Refresh(levelUpAmount);
    }

    public void HandleBackgroundClicked()
    {
        Reset();
        gameObject.SetActive(false);
    }

    void UpdateInstallCost( int levelUpAmount )
    {
        // The cost is read from the stats at the previewed level.
        InstallCost.text = Perk.StatsForLevel(Perk.Level + levelUpAmount).InstallPoints.ToString();
    }

    void UpdateBackground()
    {
        GetComponent<Image>().enabled = _isBackgroundActive;
    }

    /// <summary>
    /// The label is built from a clone of the stats with its Level raised by the preview amount.
    /// </summary>
    void UpdatePerkModsLabel(int levelupAmount)
    {
        var perkDefinition = Perk.Stats.Clone();
        perkDefinition.Level += levelupAmount;
        UIPerkModLabel.Init(perkDefinition, 0);
    }
}
}
