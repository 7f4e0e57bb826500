/*
 * Holds one integer per daily quest rarity, common through legendary.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class DailyQuestRarityDefinition : Definition
    {
        public int common;
        public int uncommon;
        public int rare;
        public int legendary;

        public DailyQuestRarityDefinition()
        {
        }
    }
}
