/*
 * Holds a count of tries for a round, in one settable property.
 */
namespace Alsanor.Tracking
{
    public class LevelData
    {
        public int roundTries { get; set; }
    }
}
