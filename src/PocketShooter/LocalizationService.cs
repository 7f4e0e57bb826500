namespace PocketShooter
{
    /// <summary>
    /// Display texts made from definitions.
    /// </summary>
    public static class LocalizationService
    {
        public static string GetGearCategory(GearCategory category)
        {
            switch (category)
            {
                case GearCategory.armor: return "Armor";
                case GearCategory.smg: return "SMG";
                case GearCategory.shot: return "Shotgun";
                case GearCategory.rkt: return "Rocket launcher";
                case GearCategory.core: return "Core";
                case GearCategory.all: return "All";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The perks table's name of the perk, which says what it does.
        /// </summary>
        public static string GetPerkDescription(SMPerk perk)
        {
            return perk.Name;
        }
    }
}
