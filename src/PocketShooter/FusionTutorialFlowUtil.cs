namespace PocketShooter
{
    /// <summary>
    /// Steps of the perk fusion tutorial that run outside its screens.
    /// </summary>
    public static class FusionTutorialFlowUtil
    {
        /// <summary>
        /// Runs at the end of a level, before the score. The fusion tutorial's rows
        /// (FusionTutorialDefinition) are not loaded and gear has no level-up, so the armor never
        /// needs one.
        /// </summary>
        public static void LevelupArmorIfNeeded()
        {
        }
    }
}
