/*
 * Reloads the AI's current weapon and completes when the weapon reports the reload finished. If a
 * reload is already running, or the current weapon cannot reload, it completes immediately.
 * FireTask reuses this as its no-ammo fallback.
 */
using UnityEngine;

namespace PocketShooter
{
	public class ReloadTask : Task
	{
		private Weapon _weapon;
		private InventoryData _inventoryData;		
		
		public ReloadTask() { }
		
		public override bool IsValid()
		{
			return true;
		}

		bool IsEnemyReloading
		{
			get { return _weapon.State == Weapon.States.Reload; }
		}
		
		public override void Awake()
		{
			_weapon = AI.GetComponent<Weapon>();
			_inventoryData = AI.GetComponent<InventoryData>();
			
            if (IsEnemyReloading || !_inventoryData.GetCurrentWeapon().CanReload)
            {
                Complete();
            }
            else
            {
                ReloadEnemyWeapon();
            }
		}

		public override void Sleep()
		{
            // The field is null when Sleep runs before Awake, so the check avoids unsubscribing
            // from nothing.
            if (_weapon != null)
            {
                _weapon.OnReloadFinish -= OnReloadFinish;
            }
		}		

		private void ReloadEnemyWeapon()
		{
			// The reload starts through the inventory, but completion is signalled by the weapon,
			// so the handler is attached before Reload is called.
			_weapon.OnReloadFinish += OnReloadFinish;
			_inventoryData.Reload();
		}

        private void OnReloadFinish()
        {
            Complete();
        }
	}
}
