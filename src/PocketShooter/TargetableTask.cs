/*
 * Makes the AI's unit hittable or not by enabling or disabling its capsule collider, then
 * completes immediately.
 */
using UnityEngine;

namespace PocketShooter 
{
    public class TargetableTask : Task 
    {
        private readonly bool _isTargetable;

        public TargetableTask(bool isTargetable) 
        {
            _isTargetable = isTargetable;
        }

        public override bool IsValid() 
        {
            return true;
        }

        public override void Awake() 
        {
            IsCancelable = false;
            // The collider is taken from the Unit component's game object. If that object has no
            // CapsuleCollider, GetComponent returns null and setting enabled throws.
            var targetGameObject = AI.GetComponent<Unit>().gameObject;
            targetGameObject.GetComponent<CapsuleCollider>().enabled = _isTargetable;
            Complete();
        }
    }
}
