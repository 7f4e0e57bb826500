namespace PocketShooter
{
    /// <summary>
    /// Sent when a spawner of a group has detected the player: the group's other spawners activate
    /// too (group 0 is no group).
    /// </summary>
    public class ActivateSpawnerEvent : GameEvent
    {
        public readonly int Group;

        public ActivateSpawnerEvent(int group)
        {
            Group = group;
        }
    }
}
