using UnityEngine;

namespace PocketShooter
{
    public static class ResourceLoader
    {
        /// <summary>
        /// The asset at the path under Resources, or null when there is none of that type.
        /// </summary>
        public static T GetResource<T>(string path) where T : Object
        {
            return Resources.Load(path, typeof(T)) as T;
        }
    }
}
