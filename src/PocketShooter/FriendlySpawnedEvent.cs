namespace PocketShooter
{
    /// <summary>
    /// Sent when a friendly unit has spawned in the level: the player, the scientist or a ghost.
    /// </summary>
    public class FriendlySpawnedEvent : GameEvent
    {
        public readonly Unit Unit;
        public readonly bool IsScientist;
        public readonly bool IsGhost;

        public FriendlySpawnedEvent(Unit unit)
        {
            Unit = unit;
            IsScientist = unit is Scientist;
            IsGhost = unit is Ghost;
        }
    }
}
