namespace PocketShooter
{
    /// <summary>
    /// An area as the map shows it, in the order MissionService.GetAreaStatus checks: not yet
    /// available, locked by the previous area, locked by too few medals, then cleared or active.
    /// </summary>
    public enum AreaStatus
    {
        coming_soon,
        locked,
        locked_medals,
        cleared,
        active
    }
}
