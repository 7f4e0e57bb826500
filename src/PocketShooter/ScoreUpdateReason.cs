
/*
 * Score change reasons; none is 0 and so the default.
 */
namespace PocketShooter
{
    public enum ScoreUpdateReason
    {
        none,
        enemy_kill,
        health,
        timer,
        exit_point_reached,
        exit_point_reached_time_multiplier
    }
}
