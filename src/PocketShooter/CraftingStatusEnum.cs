namespace PocketShooter
{
    /// <summary>
    /// Answer of ICraftingService.GetCraftingStatusOfCurrentBlueprint. No caller compares it with a
    /// value yet.
    /// </summary>
    public enum CraftingStatusEnum
    {
    }
}
