/*
 * Lists the decorations a store bundle can carry; None means none.
 */
namespace PocketShooter
{
    public enum AppStoreBundleDecoration
    {
        BestDeal,
        MostPopular,
        /// <summary>
        /// None comes last, so the enum's default value is BestDeal.
        /// </summary>
        None,
    }
}
