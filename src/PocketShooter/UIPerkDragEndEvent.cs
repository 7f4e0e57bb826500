namespace PocketShooter
{
    /// <summary>
    /// Sent when a perk thumbnail is let go, dropped on a drop area or not.
    /// </summary>
    public class UIPerkDragEndEvent : GameEvent
    {
    }
}
