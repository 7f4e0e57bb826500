using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The current and maximum health of a unit.
    /// </summary>
    public class HealthData : MonoBehaviour
    {
        public float CurrentHealth { get; set; }

        public float MaxHealth { get; set; }
    }
}
