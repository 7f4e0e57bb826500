namespace PocketShooter
{
    /// <summary>
    /// Answer of ICraftingService.GetCraftingStatusOfCurrentBlueprint.
    /// </summary>
    public enum CraftingStatusEnum
    {
        None,
        Crafting,
        Done
    }
}
