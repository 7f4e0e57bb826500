/*
 * A single store purchase record with public fields, loaded from and saved to a flat dictionary.
 * The dictionary constructor chains to the parameterless one, so Store starts as PlayStore before
 * FromJson runs.
 */
using System.Collections.Generic;

namespace PocketShooter
{
    public class PETransaction
    {
        public string ID;
        public StoreType Store;
        public float Price;
        public string Currency;
        public string BundleID;
        public int CreatedAt;

        public PETransaction()
        {
            Store = StoreType.PlayStore;
        }

        public PETransaction(Dictionary<string, object> json) : this()
        {
            FromJson(json);
        }

        public void FromJson(Dictionary<string, object> json)
        {
            var wrapped = JSONDict.Wrap(json);
            ID = wrapped.Get<string>("id");
            // FromJson assigns every field from wrapped.Get, so the PlayStore default is
            // overwritten even when the data has no "store" key.
            Store = wrapped.Get<StoreType>("store");
            Price = wrapped.Get<float>("price");
            Currency = wrapped.Get<string>("currency");
            BundleID = wrapped.Get<string>("bundleID");
            CreatedAt = wrapped.Get<int>("createdAt");
        }

        public Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>
            {
                { "id", ID },
                { "store", (int)Store },
                { "price", Price },
                { "currency", Currency },
                { "bundleID", BundleID },
                { "createdAt", CreatedAt }
            };
            return json;
        }

        public override string ToString()
        {
            return string.Format("[Transaction {0}: Bundle:{1}]", ID, BundleID);
        }
    }
}
