namespace PocketShooter
{
    /// <summary>
    /// A primary or secondary weapon; all members come from SMGear.
    /// </summary>
    public class SMWeapon : SMGear
    {
        public SMWeapon(GearItem gearItem) : base(gearItem)
        {
        }
    }
}
