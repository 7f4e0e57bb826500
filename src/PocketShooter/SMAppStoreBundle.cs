using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// A gem pack as sold in the app store: the IAP definition joined with the store's product.
    /// </summary>
    public class SMAppStoreBundle : IAppStoreBundle
    {
        public string AppStoreID { get; set; }

        public string BundleID { get; set; }

        public StoreBundleDecoration Decoration { get; set; }

        public string Name { get; set; }

        public int NumGems { get; set; }

        public string PriceText { get; set; }

        public float Price { get; set; }

        public string Currency { get; set; }

        public bool Hidden { get; set; }

        /// <summary>
        /// Last dot-separated segment of BundleID, so "a.b.c" gives "c"; a BundleID without dots is
        /// returned whole.
        /// </summary>
        public string ShortBundleID
        {
            get { return BundleID.Split('.').Last(); }
        }
    }
}
