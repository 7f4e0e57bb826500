/*
 * Offer conditions with explicit numbers; None is 0 and so the default of an unset value.
 */
namespace PocketShooter
{
    public enum IAPOfferConditionType
    {
        None = 0,
        Buyer = 1
    }
}
