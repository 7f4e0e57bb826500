namespace PocketShooter
{
    /// <summary>
    /// Answer of ICraftingService.CanCraft. No caller compares it with a value yet.
    /// </summary>
    public enum CanCraftEnum
    {
    }
}
