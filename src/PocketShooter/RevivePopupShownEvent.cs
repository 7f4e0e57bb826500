namespace PocketShooter
{
    /// <summary>
    /// Sent when the revive popup shows after the player's death; the level's clock stops while it shows.
    /// </summary>
    public class RevivePopupShownEvent : GameEvent
    {
    }
}
