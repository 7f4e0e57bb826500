using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Animator controller of a flat, sprite-like unit: while EnableBillboard is on it turns each frame
    /// to face the player horizontally.
    /// </summary>
    public abstract class BillboardAnimatorController : AnimatorController
    {
        public bool EnableBillboard { get; set; }

        protected override void Awake()
        {
            base.Awake();
            EnableBillboard = true;
        }

        private void Update()
        {
            FriendlyUnitTracker tracker = GameplaySingletons.Get<FriendlyUnitTracker>();
            if (!EnableBillboard || tracker == null || tracker.Player == null)
            {
                return;
            }

            Vector3 toPlayer = tracker.Player.transform.position - transform.position;
            toPlayer.y = 0;
            if (toPlayer.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(toPlayer);
            }
        }
    }
}
