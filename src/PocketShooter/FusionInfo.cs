namespace PocketShooter
{
    public struct FusionInfo
    {
        public int NewLevel;
        /// <summary>
        ///  How much new xp will be applied.
        /// </summary>
        public int AdditionalXP;
        /// <summary>
        ///  How much xp is needed for current level.
        /// </summary>
        public int BaseXP;
        /// <summary>
        ///  How much xp is needed for next level.
        /// </summary>
        public int NextLevelXP;
        public int CurrentXp;

        /// <summary>
        /// Fraction of the way from BaseXP to NextLevelXP after adding AdditionalXP. Example: base
        /// 100, next 200, current 120, additional 30 gives 0.5. Values can fall below 0 or exceed
        /// 1.
        /// </summary>
        public float UpgradePercentage
        {
            get
            {
                // Equal BaseXP and NextLevelXP would divide by zero.
                PSAssert.Validate(NextLevelXP - BaseXP != 0, "div0");
                return (float)(CurrentXp + AdditionalXP - BaseXP) / (float)(NextLevelXP - BaseXP);
            }
        }
    }
}
