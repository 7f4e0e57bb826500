namespace PocketShooter
{
    /// <summary>
    /// The item being crafted (ICraftingService.CraftingItem). No caller reads a member yet.
    /// </summary>
    public class CraftingItem
    {
    }
}
