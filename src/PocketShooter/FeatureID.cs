/*
 * Feature identifiers with explicit numbers; undefined is 0 and therefore the default of an unset
 * value.
 */
namespace PocketShooter
{
    public enum FeatureID
    {
        undefined = 0,
        arrow_tutorial = 1,
        daily_quests = 2,
        multi_kill = 3,
        unlock_celebration = 4,
        combos = 5,
        tournament = 6
    }
}
