/*
 * Holds the fixed English texts the screens show as compile-time constants, so every use reads the
 * same string directly, with no lookup by language.
 */
namespace PocketShooter
{
    /// <summary>
    /// The fixed texts the screens show.
    /// </summary>
    public static class Localization
    {
        public const string TEXT_BUY_MORE_PACKS = "BUY MORE PACKS";
        public const string TEXT_OPEN_PACKS = "OPEN PACKS";
        public const string TEXT_CONTRACTS_DECRYPTED = "CONTRACTS DECRYPTED";
        public const string TEXT_ENDGAME_KILL_SCORE = "KILL SCORE";
        public const string TEXT_ENDGAME_HEALTH_BONUS = "HEALTH BONUS";
        public const string TEXT_ENDGAME_TIME_BONUS = "TIME BONUS";
        public const string TEXT_ENDGAME_TOTAL_SCORE = "TOTAL SCORE";
        /// <summary>
        /// Unlike the upper-case labels above, this tooltip text is a sentence.
        /// </summary>
        public const string TOOLTIP_REMOVE_ALL_DISABLED = "No perks installed to remove.";
    }
}
