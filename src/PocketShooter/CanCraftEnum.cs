namespace PocketShooter
{
    /// <summary>
    /// Answer of ICraftingService.CanCraft.
    /// </summary>
    public enum CanCraftEnum
    {
        Yes,
        NoBlueprint,
        AlreadyCrafting
    }
}
