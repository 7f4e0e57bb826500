/*
 * Pairs an item id with an amount for a daily quest reward row.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class DailyQuestRewardDefinition : Definition
    {
        public string item;
        public int amount;

        public DailyQuestRewardDefinition()
        {
        }
    }
}
