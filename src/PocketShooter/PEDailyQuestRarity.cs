/*
 * Quest rarities with explicit numbers; common is 0 here but 1 in RarityLevel, so int casts
 * between them shift names.
 */
namespace PocketShooter
{
    public enum PEDailyQuestRarity
    {
        common = 0,
        uncommon = 1,
        rare = 2,
        legendary = 3
    }
}
