namespace PocketShooter
{
    /// <summary>
    /// Gear categories; all is 0 and none is 6, so default(GearCategory) is all, not none.
    /// </summary>
    public enum GearCategory
    {
        all,
        armor,
        smg,
        shot,
        rkt,
        core,
        none
    }
}
