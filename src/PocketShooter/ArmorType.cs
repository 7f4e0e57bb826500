namespace PocketShooter
{
    /// <summary>
    /// The armor kinds of the enemies, named as in the raid missions (raid_bionic, raid_reptile,
    /// raid_droid). Values are implicit, so inserting a member shifts every later one.
    /// </summary>
    public enum ArmorType
    {
        /// <summary>
        /// none is zero, so it is the default and the "not yet parsed" marker of ArmorDefinition.
        /// </summary>
        none,
        bionic,
        reptile,
        droid
    }
}
