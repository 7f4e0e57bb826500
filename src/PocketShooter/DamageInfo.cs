namespace PocketShooter
{
    /// <summary>
    /// What one hit did: the damage dealt (shield and health together) and its damage type. An empty
    /// one means the hit did nothing.
    /// </summary>
    public class DamageInfo
    {
        public float TotalDmg;
        public DamageType MajorDmgType;
    }
}
