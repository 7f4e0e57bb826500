using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Rockets and grenades go to the unit itself; BulletRocket then aims at its feet or at the top of
    /// its cover.
    /// </summary>
    public class AimRocket : Aim
    {
        public override Transform GetHitTarget(Transform target)
        {
            return target;
        }
    }
}
