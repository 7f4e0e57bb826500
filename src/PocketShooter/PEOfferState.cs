/*
 * Offer states; Open is 0 and so the default value.
 */
namespace PocketShooter
{
    public enum PEOfferState
    {
        Open,
        Expired,
        Taken
    }
}
