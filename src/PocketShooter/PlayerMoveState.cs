using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The player is alive and goes to, or stands at, Target.
    /// </summary>
    public class PlayerMoveState : PlayerState
    {
        public PlayerMoveState(Transform target)
        {
            Target = target;
        }

        public Transform Target { get; private set; }
    }
}
