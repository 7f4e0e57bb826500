namespace PocketShooter
{
    public class SMArmor : SMGear
    {
        public SMArmor(GearItem gearItem) : base(gearItem)
        {
        }

        /// <summary>
        /// The armor row itself, so armor-only values such as Health can be read; the gear must be
        /// a shop armor.
        /// </summary>
        public new ShopArmorDefinition Stats
        {
            get { return (ShopArmorDefinition)base.Stats; }
        }
    }
}
