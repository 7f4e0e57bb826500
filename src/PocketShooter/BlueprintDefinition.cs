using System;

namespace PocketShooter
{
    /// <summary>
    /// One row of the blueprints table: a blueprint the shop sells, which crafts the gear
    /// crafted_id (a shop weapon for primary and secondary, a shop armor for armor).
    /// </summary>
    [Serializable]
    public class BlueprintDefinition : ItemDefinition, IShopDefinition
    {
        public enum BlueprintType
        {
            primary,
            secondary,
            armor
        }

        protected BlueprintType type;
        [MustNotBeNullOrEmptyString]
        public string crafted_id;
        protected int shop_order;
        /// <summary>
        /// Mission ids: shop_show must be complete for the blueprint to be listed, shop_hide
        /// complete removes it; empty skips the check.
        /// </summary>
        [MustCrossCheckWith(IdType.Mission, true)]
        protected string shop_show;
        [MustCrossCheckWith(IdType.Mission, true)]
        protected string shop_hide;
        /// <summary>
        /// The mission whose completion unlocks the blueprint and, with a celebration_priority
        /// above 0, shows its unlock celebration.
        /// </summary>
        [MustCrossCheckWith(IdType.Mission, true)]
        protected string mission_unlock;
        protected int celebration_priority;
        /// <summary>
        /// Columns cost_id and cost_amount; an amount of 0 keeps the blueprint out of the shop.
        /// </summary>
        protected ParamsCost cost;

        public BlueprintDefinition()
        {
        }

        public BlueprintType Type { get { return type; } }

        public int ShopOrder { get { return shop_order; } }

        public string ShopShow { get { return shop_show; } }

        public string ShopHide { get { return shop_hide; } }

        public string MissionUnlock { get { return mission_unlock; } }

        public int CelebrationPriority { get { return celebration_priority; } }

        public ParamsCost ParamsCost { get { return cost; } }
    }
}
