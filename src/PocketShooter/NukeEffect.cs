namespace PocketShooter
{
    /// <summary>
    /// The effect of a timer mission's time running out (GameOverEvent with TimeIsUp); the score
    /// shows once it is over. The project holds no such effect, so it takes no time.
    /// </summary>
    public static class NukeEffect
    {
        public static float GetTotalTimeEffect()
        {
            return 0f;
        }
    }
}
