/*
 * Holds app store offer data. The bundle adds items, prices, a discount and store fields to the
 * teaser and implements IAppStoreBundle, and the full offer adds a name and a tag line.
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public class SMAppstoreOfferBundle : SMAppstoreOfferTeaser, IAppStoreBundle
    {
        public List<Item> Items;

        public string ReferencePrice;

        public int Discount;

        public string AppStoreID { get; set; }

        public string ShortBundleID
        {
            // Takes the last dot-separated segment, e.g. "com.game.pack1" gives "pack1"; an id
            // with no dots is returned whole.
            get { return BundleID.Split('.').Last(); }
        }

        public string PriceText { get; set; }

        public float Price { get; set; }

        public string Currency { get; set; }

        public bool Hidden { get; set; }

        /// <summary>
        /// This explicit interface member forwards to the teaser's BundleID.
        /// </summary>
        string IAppStoreBundle.BundleID
        {
            get { return BundleID; }
        }
    }

    public class SMAppstoreOffer : SMAppstoreOfferBundle
    {
        public string Name;

        public string TagLine;

        public override string ToString()
        {
            return string.Format("[SMAppstoreOffer BundleID={0}]", BundleID);
        }
    }
}
