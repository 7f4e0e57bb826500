namespace PocketShooter
{
    /// <summary>
    /// Health amount for a level; Health is a float while Level is an int.
    /// </summary>
    public interface IHealthDefinition
    {
        int Level { get; }

        float Health { get; }
    }
}
