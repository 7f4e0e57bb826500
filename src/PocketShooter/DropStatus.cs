namespace PocketShooter
{
    /// <summary>
    /// Where a drop is on its way to the player (IngameDropMover): waiting where it fell, moving to
    /// the player's waypoint, lying there, or following the player.
    /// </summary>
    public enum DropStatus
    {
        initialWaiting,
        movingToWaypoint,
        waitingForPickup,
        followingPlayer
    }
}
