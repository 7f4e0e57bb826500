namespace PocketShooter
{
    /// <summary>
    /// One entry of the gear shop: either a gear for sale, or a blueprint that crafts the gear it
    /// holds. ID, price and unlock mission come from the gear for a gear item and from the
    /// blueprint for a blueprint item.
    /// </summary>
    public class ShopItem
    {
        public ShopItem(SMGear gear, int order)
        {
            Type = ShopItemType.gear;
            Gear = gear;
            Order = order;
        }

        public ShopItem(BlueprintDefinition blueprint, SMGear gear, int order)
        {
            Type = ShopItemType.blueprint;
            BlueprintHeld = blueprint;
            Gear = gear;
            Order = order;
        }

        public ShopItemType Type { get; private set; }

        /// <summary>
        /// The gear sold, or the gear the blueprint crafts.
        /// </summary>
        public SMGear Gear { get; private set; }

        /// <summary>
        /// Null for a gear item.
        /// </summary>
        public BlueprintDefinition BlueprintHeld { get; private set; }

        public int Order { get; private set; }

        public string ID
        {
            get { return Type == ShopItemType.blueprint ? BlueprintHeld.ID() : Gear.ID; }
        }

        public Currency Cost
        {
            get
            {
                ParamsCost cost = Type == ShopItemType.blueprint ? BlueprintHeld.ParamsCost : Gear.Stats.ParamsCost;
                return cost.CurrencyCost();
            }
        }

        /// <summary>
        /// The mission that unlocks the item for the player; gear rows have no such column, so a
        /// gear item gives null (no unlock needed).
        /// </summary>
        public string MissionUnlock
        {
            get { return Type == ShopItemType.blueprint ? BlueprintHeld.MissionUnlock : null; }
        }

        public override string ToString()
        {
            return string.Format("[ShopItem ID={0} Type={1}]", ID, Type);
        }
    }
}
