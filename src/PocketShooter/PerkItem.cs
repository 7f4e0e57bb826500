using System;

namespace PocketShooter
{
    public class PerkItem : LevelableItem
    {
        public PerkItem()
        {
        }

        public PerkItem(string id) : base(id)
        {
        }

        /// <summary>
        /// The shared perk row, at level 0; SMPerk.Stats gives it at the item's level.
        /// </summary>
        public PerkDefinition PerkDefinition
        {
            get { return (PerkDefinition)Definition; }
        }

        /// <summary>
        /// Raises the perk to the level, with at least the XP of that level, since the saved
        /// inventory tells a loose perk's level by its XP; a perk already at or above it stays as it is.
        /// </summary>
        public void LevelUpTo(int level)
        {
            if (level > Level)
                Level = level;
            XP = Math.Max(XP, GearService.XpForPerkLevel(Level));
        }
    }
}
