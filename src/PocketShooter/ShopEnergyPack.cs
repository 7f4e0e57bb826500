using System;

namespace PocketShooter
{
    /// <summary>
    /// An energy refill sold in the shop for a currency.
    /// </summary>
    [Serializable]
    public class ShopEnergyPack : Definition
    {
        [MustBePositiveInt]
        public int amount;
        public bool best_deal;
        public bool most_popular;
        /// <summary>
        /// Columns cost_id and cost_amount.
        /// </summary>
        protected ParamsCost cost;

        public ShopEnergyPack() { }

        public ParamsCost ParamsCost { get { return cost; } }
    }
}
