namespace PocketShooter
{
    /// <summary>
    /// The tutorial arrows' service. Nothing registers one (the arrow tutorial definitions are out
    /// of the build), so only the condition that every arrow answers to is written.
    /// </summary>
    public class TutorialService
    {
        public const string ALWAYS_TRUE = "always_true";
    }
}
