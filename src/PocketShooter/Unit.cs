using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A unit in the level (the player, an enemy, a friendly); its health is the HealthData
    /// component on the same object.
    /// </summary>
    public class Unit : MonoBehaviour
    {
        public HealthData HealthData
        {
            get { return GetComponent<HealthData>(); }
        }
    }
}
