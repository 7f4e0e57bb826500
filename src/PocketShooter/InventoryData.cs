/*
 * Holds a unit's weapons in the order they were added and tracks which one is current by index.
 * Create adds the component, builds one WeaponData per definition, and switches to index 0, the
 * primary weapon. Listeners on OnSwitchWeapon and OnReloadWeapon are notified on switches and
 * allowed reloads. Listeners attached after Create do not see that first switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Responsible for storing the weapons of the unit (that have been previously equipped).
	/// </summary>
	[ Serializable ]
	public class InventoryData : MonoBehaviour
	{
		public Action<WeaponData> OnSwitchWeapon = (WeaponData a) => {};
		public Action<WeaponData> OnReloadWeapon = (WeaponData a) => {};

		[SerializeField] private readonly List<WeaponData> _weapons = new List<WeaponData>();
		/// <summary>
		/// Stays −1 until a weapon is selected. GetCurrentWeapon throws while it is −1 or the list
		/// is empty.
		/// </summary>
		private int _currentWeaponIndex = -1;
		public List<WeaponData> Weapons
		{
			get { return _weapons; }
		}
		
		public static InventoryData Create( Unit unit, IEnumerable<IWeaponDefinition> weaponDefinitions, IAimDefinition aimDefinition )
		{
			InventoryData inventory = unit.AddComponent<InventoryData>();
	
			foreach( IWeaponDefinition weaponDefinition in weaponDefinitions )
			{
				inventory.AddWeapon( weaponDefinition, aimDefinition );
			}
	
			inventory.SwitchToPrimaryWeapon();
	
			return inventory;
		}
		
		public WeaponData GetCurrentWeapon()
		{
			return _weapons[ _currentWeaponIndex ];
		}
		
		public bool CurrentWeaponIsPrimary()
		{
			return _currentWeaponIndex == 0;
		}

		/// <summary>
		/// Moves to the next weapon, if any.
		/// Returns the weapon that (just got to be) current/not.
		/// </summary>
		public WeaponData NextWeapon()
		{
			WeaponData result = GetCurrentWeapon();
			if( _weapons.Count > 1 )
			{
				// Only the immediately next weapon is tried, wrapping around. For example, with 3
				// weapons, index 2 moves to 0. If that weapon has no ammo, the current one stays
				// selected and no event fires.
				int nextWeaponIndex = ( _currentWeaponIndex + 1 ) % _weapons.Count;
				WeaponData nextWeapon = _weapons[ nextWeaponIndex ];
				if( nextWeapon.AmmoTotal > 0 )
				{
					_currentWeaponIndex = nextWeaponIndex;
					result = nextWeapon;
					OnSwitchWeapon( result );
				}
			}

			return result;
		}
	
		public void SwitchToPrimaryWeapon()
		{
			// Already being on the primary returns early, so no switch event is sent.
			if( _currentWeaponIndex == 0 )
				return;
	
			_currentWeaponIndex = 0;

			OnSwitchWeapon( GetCurrentWeapon() );
		}
	
		public void AddAmmoClips( string weaponId, int quantity )
		{
			WeaponData weapon = GetWeapon( weaponId );
			if( weapon != null )
			{
				// Ammo is added in whole clips. For example, 2 clips of 30 bullets adds 60. An
				// unknown weapon id is ignored.
				weapon.AmmoTotal += quantity * weapon.Definition.BulletsPerClip;
			}
		}
	
		public void Reload()
		{
			WeaponData weapon = GetCurrentWeapon();
		
			if( weapon.CanReload )
			{
				OnReloadWeapon( weapon );
			}
		}

        // ---------
        // IMPLEMENTATION DETAILS

        private WeaponData AddWeapon( IWeaponDefinition definition, IAimDefinition aim )
		{
			WeaponData weaponData  = new WeaponData( definition, aim );
			// Unlimited weapons use Int32.MaxValue as their ammo total, and every weapon starts
			// with one full clip loaded.
			weaponData.AmmoTotal   = !definition.HasUnlimitedBullets 
				                   ? definition.InitialBullets
				                   : Int32.MaxValue;
			weaponData.AmmoLoaded  = definition.BulletsPerClip;
		
			if( _weapons.Contains( weaponData ) )
			{
				Debug.LogWarning( "weapondata was already added" );
				// A rejected weapon returns null and is not added.
				return null;
			}
		
			_weapons.Add( weaponData );
	
			return weaponData;
		}

		private WeaponData GetWeapon( string weaponId )
		{
			return _weapons.FirstOrDefault( weaponData => weaponData.Definition.ID() == weaponId );
		}
	}
}
