/*
 * Tracks the heat of one player weapon between shots and drives the heat and cooldown UI through
 * events. Init must supply the definition before firing or FixedUpdate reads it. UpdateHeatOnFire
 * adds heat per shot and starts a forced cooldown when HeatMax is reached. FixedUpdate either
 * cools the weapon gradually or counts the forced cooldown down. The equipped flag decides whether
 * UI events are sent, and equip and unequip resend or close the cooldown display. A PlayerRevived
 * event resets everything while the component is enabled.
 */
using UnityEngine;

namespace PocketShooter
{
	/// <summary>
	/// Responsible for managing the heating mechanic of a weapon.
	/// </summary>
	public class HeatingMechanic : MonoBehaviour
	{
		/// <summary>
		/// Current heat, kept between 0 and HeatMax.
		/// </summary>
		public float _currentHeat;
		/// <summary>
		/// Seconds left in the forced cooldown after an overheat. Any value above zero means the
		/// weapon is overheated.
		/// </summary>
		public float _unheatCounter;
		public bool equipped;

		private IWeaponDefinition _definition;
		private bool _isPrimaryWeapon;

		public void Init( IWeaponDefinition definition, bool isPrimary )
		{
			PSAssert.Validate( definition != null, "invalid weapon definition" );
			PSAssert.Validate( definition.UseHeatingMechanic, "invalid weapon definition, not using heating mechanic" );
			PSAssert.Validate( definition.IsPlayerWeapon, "heating mechanic should only apply for player weapons" );

			_definition = definition;
			_isPrimaryWeapon = isPrimary;
		}

		private void OnEnable()
		{
			EventMessenger.AddListener<PlayerRevived>( ClearHeatingOnRevived );
		}
		
		private void OnDisable()
		{
			EventMessenger.RemoveListener<PlayerRevived>( ClearHeatingOnRevived );
		}

		public bool Overheated()
		{
			return  _unheatCounter > 0f;
		}
		
		public void UpdateHeatOnFire()
		{
			PSAssert.Validate( equipped, "should be equipped" );

			// NOTE: this is because we can't increase steps infinitely, 
			// after a certain heat(HeatMax) has reached, we can't increase it anymore.
			// The closer we get to the threshold, the smaller the increment gets.
			float heatIncrement  = _definition.HeatMax - _currentHeat;
			heatIncrement       /= _definition.HeatMax;
			
			// The increment shrinks as heat rises but never drops below BulletHeatMin. For
			// example, with HeatMax 100, heat 60 and BulletHeat 10, the factor is 0.4, giving 4,
			// which is raised to BulletHeatMin if that is larger.
			float currentBulletHeat = _definition.BulletHeat * heatIncrement;
			currentBulletHeat       = Mathf.Max( currentBulletHeat, _definition.BulletHeatMin );
			
			_currentHeat        += currentBulletHeat;
			_currentHeat         = Mathf.Min( _currentHeat, _definition.HeatMax );

			EventMessenger.Dispatch<PlayerWeaponHeatChangeEvent>( 
				new PlayerWeaponHeatChangeEvent( _currentHeat, _definition.HeatMax ) );

			// overheat
			if( _currentHeat >= _definition.HeatMax &&
				_unheatCounter <= 0f )
			{
				EventMessenger.Dispatch<HeatingCooldownStartEvent>(
					new HeatingCooldownStartEvent( _definition.UnheatSeconds, 1f ) );

				EquipmentType equipmentType = _isPrimaryWeapon ? EquipmentType.Primary : EquipmentType.Secondary;
				EventMessenger.Dispatch<WeaponOverheatEvent>(
					new WeaponOverheatEvent( equipmentType ) );

				_unheatCounter = _definition.UnheatSeconds;
			}
		}

		public void WeaponUnequipped()
		{
			PSAssert.Validate( equipped, "should be equipped" );
			equipped = false;

			if( Overheated() )
			{
				EventMessenger.Dispatch<HeatingCooldownFinishEvent>(
					new HeatingCooldownFinishEvent() );
			}
		}

		public void WeaponEquipped()
		{
			PSAssert.Validate( !equipped, "should not be already equipped" );
			equipped = true;

			if( Overheated() )
			{
				// The second argument is the fraction of cooldown still left, so a weapon equipped
				// mid-cooldown shows the right remaining time.
				EventMessenger.Dispatch<HeatingCooldownStartEvent>(
					new HeatingCooldownStartEvent( _definition.UnheatSeconds, 
						_unheatCounter / _definition.UnheatSeconds ) );
			}

			EventMessenger.Dispatch<PlayerWeaponHeatChangeEvent>(
				new PlayerWeaponHeatChangeEvent( _currentHeat, _definition.HeatMax ) );
		}

		private void FixedUpdate()
		{
			// Heat at zero means there is nothing to cool or count down. After an overheat, heat
			// stays at HeatMax until the countdown ends, so this does not stop the countdown.
			if( _currentHeat <= 0f )
			{
				return;
			}

			//cooldown
			if( _unheatCounter <= 0f )
			{
				float coolRate = _definition.CoolRate;

				// NOTE: this is because we can't decrease steps infinitely, 
				// after a certain cool(min cool) has reached, we can't decrease it anymore.
				// The closer we get to the end(Current heat == 0), the smaller decrement gets.
				if( _definition.UseProgressiveCoolRate )
				{
					// The factor (HeatMax − heat)/HeatMax makes cooling slow near HeatMax and
					// close to CoolRate near zero. For example, with heat 80 of 100 and CoolRate
					// 20, the rate is 4 per second, floored at CoolRateMin.
					float coolIncrement  = _definition.HeatMax - _currentHeat;
					coolIncrement       /= _definition.HeatMax;

					coolRate  = _definition.CoolRate * coolIncrement;
					coolRate  = Mathf.Max( coolRate, _definition.CoolRateMin );
				}

				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so cooling is per
				// physics step.
				_currentHeat -= coolRate * Time.deltaTime;
				_currentHeat  = Mathf.Max( _currentHeat, 0f );

				if( equipped )
				{
					EventMessenger.Dispatch<PlayerWeaponHeatChangeEvent>(
						new PlayerWeaponHeatChangeEvent( _currentHeat, 
														_definition.HeatMax ) );
				}
			} // unheat
			else
			{
				_unheatCounter -= Time.deltaTime;

				if( _unheatCounter <= 0f )
				{
					// Heat drops straight to zero when the forced cooldown ends, skipping gradual
					// cooling.
					_currentHeat = 0f;

					if( equipped )
					{
						EventMessenger.Dispatch<HeatingCooldownFinishEvent>(
							new HeatingCooldownFinishEvent() );
					}
				}

				if( equipped )
				{
					// While counting down, the event reports heat as HeatMax times the fraction of
					// cooldown remaining. The bar therefore drains linearly to zero over
					// UnheatSeconds.
					float percent = _unheatCounter / _definition.UnheatSeconds;
					EventMessenger.Dispatch<PlayerWeaponHeatChangeEvent>(
						new PlayerWeaponHeatChangeEvent( _definition.HeatMax * percent, 
														_definition.HeatMax ) );
				}
			}
		}

		private void ClearHeatingOnRevived( PlayerRevived e )
		{
		    _currentHeat = 0f;
		    _unheatCounter = 0f;

		    if( equipped )
		    {
		        EventMessenger.Dispatch<HeatingCooldownFinishEvent>(
		            new HeatingCooldownFinishEvent() );

		        EventMessenger.Dispatch<PlayerWeaponHeatChangeEvent>(
		            new PlayerWeaponHeatChangeEvent( _currentHeat,
		                _definition.HeatMax ) );
		    }
		}
	}
}
