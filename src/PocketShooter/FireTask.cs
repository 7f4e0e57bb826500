/*
 * Fires the weapon at the target a subclass picks and completes when firing finishes. When the
 * weapon has no ammo for a shot, it falls back to the inherited reload behaviour instead.
 */
using UnityEngine;

namespace PocketShooter
{
	public abstract class FireTask : ReloadTask
	{
		private Weapon _weapon;

		protected abstract Transform GetTargetTransform();

		public override bool IsValid()
		{
			return true;
		}
		
		public override void Awake()
		{
			_weapon = AI.GetComponent<Weapon>();
			
			if (!_weapon.WeaponData.AmmoForShot)
			{
				base.Awake();
				return;
			}
			
			// Subscribing before Fire means a finish raised during the Fire call still completes
			// the task.
			_weapon.OnFireFinish += OnFireFinish;
			_weapon.Fire(GetTargetTransform());
		}

		public override void Sleep()
		{
			// The base call unsubscribes the reload handler, for the case where Awake took the
			// reload path.
			base.Sleep();
			_weapon.Stop();
			_weapon.OnFireFinish -= OnFireFinish;
		}

        private void OnFireFinish()
        {
            Complete();
        }
    }
}
