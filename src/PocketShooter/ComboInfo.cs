namespace PocketShooter
{
    /// <summary>
    /// A combo reached during a level, passed with ILevelPlayService.OnComboEvent.
    /// </summary>
    public class ComboInfo
    {
    }
}
