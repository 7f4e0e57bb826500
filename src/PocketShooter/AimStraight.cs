using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Straight shots go to the target's chest hit target, or to the target itself when its model has
    /// none.
    /// </summary>
    public class AimStraight : Aim
    {
        public override Transform GetHitTarget(Transform target)
        {
            return target.FindRecursive(SpecialTransforms.TRANSFORM_HITTARGET_CHEST) ?? target;
        }
    }
}
