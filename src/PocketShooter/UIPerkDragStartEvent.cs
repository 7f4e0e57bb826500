namespace PocketShooter
{
    /// <summary>
    /// Sent when a perk thumbnail starts being dragged.
    /// </summary>
    public class UIPerkDragStartEvent : GameEvent
    {
    }
}
