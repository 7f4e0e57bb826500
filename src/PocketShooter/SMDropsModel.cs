namespace PocketShooter
{
    /// <summary>
    /// The drops of a level, as the drop bundle service keeps them (IDropBundleService.DropsModel).
    /// </summary>
    public class SMDropsModel
    {
    }
}
