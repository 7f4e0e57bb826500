using System;

namespace PocketShooter
{
    /// <summary>
    /// A gem pack sold in the app store.
    /// </summary>
    [Serializable]
    public class IAPDefinition : Definition
    {
        public string itunes_id;
        public string playstore_id;
        [MustBePositiveInt]
        protected int gems;
        /// <summary>
        /// The price shown when the store is not used (AppStoreService.Enabled false or a stub
        /// store), such as "4.99".
        /// </summary>
        protected string dummy_price_tag;
        protected bool best_deal;
        protected bool most_popular;
        protected bool hidden;

        public IAPDefinition() { }

        /// <summary>
        /// The store's product id: itunes_id on iOS, playstore_id on any other platform.
        /// </summary>
        public string AppStoreID()
        {
            return UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? itunes_id : playstore_id;
        }

        public int NumGems()
        {
            return gems;
        }

        public string DummyPriceTag()
        {
            return dummy_price_tag;
        }

        /// <summary>
        /// best_deal wins over most_popular, as for the energy packs (EnergyService).
        /// </summary>
        public StoreBundleDecoration Decoration()
        {
            return best_deal ? StoreBundleDecoration.BestDeal
                : (most_popular ? StoreBundleDecoration.MostPopular : StoreBundleDecoration.None);
        }

        public bool IsHidden()
        {
            return hidden;
        }
    }
}
