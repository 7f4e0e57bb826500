using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The one component of each kind that a level holds (the friendly unit tracker, the drop pack
    /// spawner), found in the scene. Get returns null while the level has none.
    /// </summary>
    public static class GameplaySingletons
    {
        public static T Get<T>() where T : Component
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
