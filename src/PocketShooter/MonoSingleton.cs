using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The one live component of type T in the scene, found on first use and again after it was
    /// destroyed. Instance is null while there is none.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }

        public static bool IsAlive
        {
            get { return Instance != null; }
        }
    }
}
