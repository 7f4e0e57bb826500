using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The teleporter's look: Slice is how far its body is sliced away (0 whole, 1 gone) and Ball the
    /// energy ball shown while it is away; TeleportAnimation ramps them.
    /// </summary>
    public class TeleporterEffect : MonoBehaviour
    {
        public float Slice;
        public GameObject Ball;
    }
}
