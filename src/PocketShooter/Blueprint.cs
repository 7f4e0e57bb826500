namespace PocketShooter
{
    /// <summary>
    /// A blueprint the crafting service works on. No caller reads a member yet.
    /// </summary>
    public class Blueprint
    {
    }
}
