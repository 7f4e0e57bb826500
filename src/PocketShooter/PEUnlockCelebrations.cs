/*
 * Remembers the IDs of unlock celebrations already shown, in a set saved as an array under
 * "unlockCelebrations".
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public class PEUnlockCelebrations
    {
        public readonly HashSet<string> SeenUnlockCelebrations = new HashSet<string>();


        public Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>
            {
                {"unlockCelebrations", SeenUnlockCelebrations.ToArray()}
            };
            return json;
        }

        public void FromJson(Dictionary<string,object> raw)
        {
            // Expects a List<object>; a missing key gives an empty list, and another type makes
            // the cast throw InvalidCastException.
            var seenCelebrations = (List<object>)raw.Get("unlockCelebrations", Enumerable.Empty<object>().ToList());

            // Loaded IDs are added to the current set without clearing it, and a non-string entry
            // is added as null through the as cast.
            foreach (var ser in seenCelebrations)
                SeenUnlockCelebrations.Add(ser as string);
        }

        public bool NotYetSeen(string id)
        {
            return !SeenUnlockCelebrations.Contains(id);
        }

        public void SetCelebrationSeen(string id)
        {
            if (!SeenUnlockCelebrations.Contains(id))
                SeenUnlockCelebrations.Add(id);
        }
    }
}
