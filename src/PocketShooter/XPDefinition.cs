using System;

namespace PocketShooter
{
    /// <summary>
    /// One XP curve: xp_0..xp_n hold the total XP needed to reach each level, and levels count
    /// from 1, so level 1 needs xp_0 (0 on the player curve, where a new player with 0 XP is level
    /// 1) and the last level needs MaxXP. Some rows are a value per level instead of an XP total,
    /// e.g. "raid_cost" (tokens per player level), read with GetXpForLevel.
    /// </summary>
    [Serializable]
    public class XPDefinition : Definition
    {
        /// <summary>
        /// As a protected array it is still filled from the "xp_N" columns. All rows share the
        /// header, so a shorter curve ends in empty cells, which stay 0 and are not levels.
        /// </summary>
        protected int[] xp;

        public XPDefinition() { }

        /// <summary>
        /// The XP needed to reach the last level; 0 for a curve without values.
        /// </summary>
        public int MaxXP
        {
            get { return GetXpForLevel(LevelCount()); }
        }

        /// <summary>
        /// The highest level whose XP is reached, between 1 and the last level.
        /// </summary>
        public int GetLevelForXp(int amount)
        {
            var level = 1;
            var count = LevelCount();
            while (level < count && xp[level] <= amount)
            {
                level++;
            }
            return level;
        }

        /// <summary>
        /// The value of the given level; levels below 1 read level 1, levels above the last read
        /// the last.
        /// </summary>
        public int GetXpForLevel(int level)
        {
            var count = LevelCount();
            if (count == 0)
            {
                return 0;
            }
            level = Math.Max(1, Math.Min(level, count));
            return xp[level - 1];
        }

        /// <summary>
        /// The number of levels: up to the last non-zero value, at least xp_0 if the column
        /// exists.
        /// </summary>
        private int LevelCount()
        {
            if (xp == null || xp.Length == 0)
            {
                return 0;
            }
            var count = xp.Length;
            while (count > 1 && xp[count - 1] == 0)
            {
                count--;
            }
            return count;
        }
    }
}
