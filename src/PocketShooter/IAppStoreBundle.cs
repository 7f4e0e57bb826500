/*
 * Read-only store product: identifiers, price as display text and as a float with a currency, and
 * a Hidden flag.
 */
namespace PocketShooter
{
    public interface IAppStoreBundle
    {
        string AppStoreID { get; }

        string BundleID { get; }

        string PriceText { get; }

        string ShortBundleID { get; }

        float Price { get; }

        string Currency { get; }

        bool Hidden { get; }
    }
}
