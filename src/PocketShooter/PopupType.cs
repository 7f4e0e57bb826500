/*
 * Popup layouts by button count plus variants for resources, raids, teasers, celebrations and
 * info, numbered 0 to 11.
 */
namespace PocketShooter
{
    public enum PopupType
    {
        OneButton,
        OneButtonWide,
        TwoButton,
        TwoButtonIllustrated,
        ThreeButton,
        InsufficientResources,
        BuyGemsInRaid,
        Teaser,
        UnlockFeatureCelebration,
        UnlockGearCelebration,
        FlexibleInfoPopup,
        BasicImageInfoPopup
    }
}
