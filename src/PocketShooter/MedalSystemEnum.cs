/*
 * Medal-system parameter names: four energy settings followed by three score rates, numbered from
 * 0.
 */
namespace PocketShooter
{
    public enum MedalSystemEnum
    {
        energy_regeneration_time,
        energy_max_value,
        energy_story_cost,
        energy_raid_cost,
        score_per_kill,
        score_per_health_pp,
        score_per_second
    }
}
