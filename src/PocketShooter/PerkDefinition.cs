using System;

namespace PocketShooter
{
    /// <summary>
    /// One row of the perks table. Level is not a column: a perk item's level is set on a clone
    /// (Items.GetPerkDefinitionClone), so the shared row stays at level 0.
    /// </summary>
    [Serializable]
    public class PerkDefinition : ItemDefinition
    {
        /// <summary>
        /// The index of the perk in saved state (Perks.GetByStateID), so it must be unique and
        /// must not change once saves exist.
        /// </summary>
        [MustBeNonnegativeInt]
        protected int sid;
        protected GearCategory category;
        protected RarityLevel rarity;
        /// <summary>
        /// The install points per level: install_points_0 for level 0, install_points_1 for
        /// level 1, and so on.
        /// </summary>
        protected int[] install_points;

        public PerkDefinition()
        {
        }

        public int Sid { get { return sid; } }

        public GearCategory Category { get { return category; } }

        public RarityLevel Rarity { get { return rarity; } }

        public int Level { get; set; }

        /// <summary>
        /// The install points at Level; a level past the last column reads the last one, and a
        /// table without install_points columns gives 0.
        /// </summary>
        public int InstallPoints
        {
            get
            {
                if (install_points == null || install_points.Length == 0)
                {
                    return 0;
                }
                return install_points[Math.Max(0, Math.Min(Level, install_points.Length - 1))];
            }
        }

        public new PerkDefinition Clone()
        {
            return (PerkDefinition)base.Clone();
        }
    }
}
