using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A computer of the level that can be disabled; TotalTime is how long disabling it takes (its
    /// pod spawner's capture time).
    /// </summary>
    public class Disableable : MonoBehaviour
    {
        public float TotalTime;
    }
}
