namespace PocketShooter
{
    /// <summary>
    /// How hard a bureau mission is played; hard and insane unlock later (UnlockId.bureau_hard,
    /// bureau_insane).
    /// </summary>
    public enum DifficultyModifier
    {
        normal,
        hard,
        insane
    }
}
