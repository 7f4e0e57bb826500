namespace PocketShooter
{
    /// <summary>
    /// The kind of damage a weapon deals, read by IArmorDefinition.Reduction(DamageType). The kinds
    /// mirror ArmorType: an enemy of a kind deals damage of that kind.
    /// </summary>
    public enum DamageType
    {
        /// <summary>
        /// none is zero, so a weapon without a damage_type deals damage of no particular kind.
        /// </summary>
        none,
        bionic,
        reptile,
        droid
    }
}
