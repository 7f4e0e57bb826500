using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Keeps the friendly units of the level; Player is null until the player's unit is set.
    /// </summary>
    public class FriendlyUnitTracker : MonoBehaviour
    {
        public Player Player { get; set; }
    }
}
