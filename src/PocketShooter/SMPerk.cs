namespace PocketShooter
{
    /// <summary>
    /// View of one perk item. Two models of the same item (same UUID) are equal, so perks fetched at
    /// different times can be compared and removed from lists.
    /// </summary>
    public class SMPerk
    {
        public readonly PerkItem _perkItem;

        public SMPerk(PerkItem perkItem)
        {
            PSAssert.IsNotNull(perkItem, "invalid perk item");
            _perkItem = perkItem;
        }

        public string ID
        {
            get { return _perkItem.Id; }
        }

        public int Level
        {
            get { return _perkItem.Level; }
        }

        public int XP
        {
            get { return _perkItem.XP; }
        }

        /// <summary>
        /// Copies with the same ID and XP are interchangeable, so they share a hash, e.g.
        /// "smg_dmg_reptile_07_120". The hash always contains the ID.
        /// </summary>
        public string Hash
        {
            get { return string.Format("{0}_{1}", ID, XP); }
        }

        public string Name
        {
            get { return Stats.ItemName(); }
        }

        public GearCategory Category
        {
            get { return Stats.Category; }
        }

        /// <summary>
        /// A new clone of the perk row set to the perk's level on every read, so callers may change
        /// it.
        /// </summary>
        public PerkDefinition Stats
        {
            get { return StatsForLevel(Level); }
        }

        public int InstallPoints
        {
            get { return Stats.InstallPoints; }
        }

        /// <summary>
        /// The perk row as it would be at another level, e.g. to preview a fusion.
        /// </summary>
        public PerkDefinition StatsForLevel(int level)
        {
            return Definitions.Items.GetPerkDefinitionClone(ID, level);
        }

        public override bool Equals(object obj)
        {
            var other = obj as SMPerk;
            return other != null && other._perkItem.UUID == _perkItem.UUID;
        }

        public override int GetHashCode()
        {
            return _perkItem.UUID == null ? 0 : _perkItem.UUID.GetHashCode();
        }
    }
}
