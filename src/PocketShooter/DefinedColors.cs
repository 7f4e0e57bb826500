namespace PocketShooter
{
    /// <summary>
    /// The named colours of UIColors.GetColor.
    /// </summary>
    public enum DefinedColors
    {
        tournamentWin,
        tournamentLose,
        tournamentNeutral,
        red,
        cream,
    }
}
