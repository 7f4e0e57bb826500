/*
 * Tracking data: a record of what a drop contained, plus enums naming payment-flow steps and perk
 * install actions.
 */
namespace PocketShooter
{
    /// <summary>
    /// As a struct, an unset TrackDropVO has zero counts and null strings and array.
    /// </summary>
    public struct TrackDropVO
    {
        public string DroppedBlueprints;
        public int DroppedPerkCount;
        public string DroppedPerkIDs;
        public int DroppedCoins;
        public int DroppedHC;
        public int DroppedTokens;
        public int DroppedPerkPacks;
        public int[] DroppedMaterialCount;
        public string DroppedMaterialIDs;
    }

    /// <summary>
    /// Members follow the purchase flow in value order. They run from opening the shop through
    /// selection, confirmation or cancellation and validation, ending in store success or failure.
    /// </summary>
    public enum TrackPaymentStepEnum
    {
        shop_open = 0,
        product_selected = 1,
        product_buy_confirmed = 2,
        product_buy_cancelled = 3,
        receipt_receipt = 4,
        validation_started = 5,
        validation_succeeded = 6,
        validation_failed = 7,
        store_success = 8,
        store_failed = 9,
    }

    /// <summary>
    /// autofill is 0, so an unset action reads as autofill.
    /// </summary>
    public enum TrackPerkInstallActionEnum
    {
        autofill = 0,
        remove = 1,
        add = 2,
        remove_all = 3,
    }
}
