using System;

namespace PocketShooter
{
    /// <summary>
    /// One row of the perk packs table. Each rarityOrPerk_N column is one perk of the pack: a perk
    /// id, or a rarity (a RarityLevel name) from which a perk is drawn. Each perk gets a level
    /// from level_min to level_max.
    /// </summary>
    [Serializable]
    public class PerkPackDefinition : Definition
    {
        public string[] rarityOrPerk;
        [MustBeNonnegativeInt]
        protected int level_min;
        [MustBeNonnegativeInt]
        protected int level_max;

        public PerkPackDefinition() { }

        public int LevelMin { get { return level_min; } }

        public int LevelMax { get { return level_max; } }
    }
}
