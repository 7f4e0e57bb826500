using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Marks a point of a unit's model that shots aim at (the chest, the head, the ground beside it).
    /// </summary>
    public class HitTarget : MonoBehaviour
    {
    }
}
