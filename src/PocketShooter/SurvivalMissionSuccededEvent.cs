namespace PocketShooter
{
    /// <summary>
    /// Sent when a survival mission has been survived.
    /// </summary>
    public class SurvivalMissionSuccededEvent : GameEvent
    {
    }
}
