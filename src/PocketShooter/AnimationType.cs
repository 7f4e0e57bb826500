namespace PocketShooter
{
    /// <summary>
    /// What a unit can be asked to play; each controller's AnimationMapping says which Animation class
    /// plays it.
    /// </summary>
    public enum AnimationType
    {
        Aim,
        Cover,
        Die,
        Fire,
        GetHit,
        Idle,
        Melee,
        Reload,
        Run,
        Jump,
        Revive,
        Unsheathe,
        Accomplished,
        AirStrike,
        Enraged
    }
}
