namespace PocketShooter
{
    /// <summary>
    /// The friendly unit a scientist mission escorts; the scientist goal fails when it dies.
    /// </summary>
    public class Scientist : Unit
    {
    }
}
