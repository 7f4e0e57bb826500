/*
 * Item rarities from trash (0) to legendary (4); common here is 1, unlike in PEDailyQuestRarity.
 */
using UnityEngine;


namespace PocketShooter
{
    public enum RarityLevel
    {
        trash,
        common,
        uncommon,
        rare,
        legendary
    }
}
