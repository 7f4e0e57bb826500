using UnityEngine;

namespace PocketShooter
{
	public class MeleeTask : Task
	{
		private readonly bool _force;
		
		private Weapon _weapon;
		private MeleeComponent _melee;

		/// <summary>
		/// The force flag skips the range check, so the attack proceeds regardless of distance.
		/// </summary>
		public MeleeTask(bool force=false)
		{
			_force = force;
		}
		
		public MeleeTask()
		{
			_force = false;
		}

		public override bool IsValid()
		{
			return true;
		}
		
		/// <summary>
		/// Gives up without attacking if the weapon is busy in any state other than None, or if the
		/// player is out of melee range. Otherwise it attacks the player and completes when the
		/// melee component reports the end of the attack.
		/// </summary>
		public override void Awake()
		{
			_weapon = AI.GetComponent<Weapon>();
			PSAssert.Validate(_weapon != null, "could not get weapon component");
			
			_melee = AI.GetComponent<MeleeComponent>();
			PSAssert.Validate(_melee != null, "could not get melee component");
					
			if (_weapon.State != Weapon.States.None)
			{
				OnFinish();
				return;
			}
                
	        if (IsMeeleAttackImpossible())
	        {
	            OnFinish();
	            return;
	        }
			
			_melee.OnMeleeFinish += OnFinish;
			
			_melee.Attack(AI.Environment.Player);
		}
		
		public override void Sleep()
		{
			_melee.OnMeleeFinish -= OnFinish;
		}
		
		private bool IsMeeleAttackImpossible()
		{
			// Only a strictly greater distance blocks the attack: with range 2, a distance of 2.5
			// fails and 2.0 succeeds.
			return !_force && Vector3.Distance(AI.Environment.Player.position, AI.transform.position) > _melee.MeleeDefinition.Range;
		}
		
		/// <summary>
		/// The default argument lets Awake call this directly, while the melee event supplies its
		/// own flag. The flag does not change the result.
		/// </summary>
		private void OnFinish(bool meleeSuccess=false)
		{
		    Complete();
		}
	}
}
