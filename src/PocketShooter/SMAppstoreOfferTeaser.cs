/*
 * Base offer record with an id, an image, a bundle id, and creation and expiry times stored as
 * epoch integers that ToString shows as dates.
 */
namespace PocketShooter
{
    public class SMAppstoreOfferTeaser
    {
        public string OfferID;

        public int CreatedAt;

        public int ExpiresAt;

        public string Image;

        public string BundleID { get; set; }

        public override string ToString()
        {
            return string.Format("[SMAppstoreOfferTeaser ID={0} CreatedAt={1} ExpiresAt={2}", OfferID, DateTimeExtension.FromEpoch(CreatedAt), DateTimeExtension.FromEpoch(ExpiresAt));
        }
    }
}
