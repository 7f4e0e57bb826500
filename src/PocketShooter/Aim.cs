using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// How a weapon picks the point of its target that its shots go to; WeaponFactory adds the kind
    /// the weapon's aim names to the weapon's object.
    /// </summary>
    public abstract class Aim : MonoBehaviour
    {
        public abstract Transform GetHitTarget(Transform target);
    }
}
