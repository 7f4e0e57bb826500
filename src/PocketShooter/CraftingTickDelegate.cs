namespace PocketShooter
{
    /// <summary>
    /// Type of ICraftingService.OnTick. No caller subscribes or raises it yet, so it carries no
    /// arguments.
    /// </summary>
    public delegate void CraftingTickDelegate();
}
