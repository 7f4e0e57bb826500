/*
 * Heal boost that is usable only while the player is below maximum health. Execute adds the pack's
 * health value: for example, 60 plus 25 gives 85.
 */
using UnityEngine;

namespace PocketShooter {

	public class HealthPackBoost : Boost
	{
		private HealthPackDefinition _healthPackDefinition;
		private Player _player;

		private HealthData PlayerHealth
		{
			get {
				// Looks the player up once, then caches it.
				if(_player == null)
				{
					_player = GameplaySingletons.Get<FriendlyUnitTracker>().Player;
				}
				return _player.HealthData;
			}
		}

		public void Awake()
		{
			_healthPackDefinition = Definitions.HealthPack.GetByID ("1");
		}

		public override bool IsUsable()
		{
			return PlayerHealth.CurrentHealth < PlayerHealth.MaxHealth;
		}

		public override void Execute()
		{
			PlayerHealth.CurrentHealth += _healthPackDefinition.health;
		}

		public override string GetName()
		{
			return "Heath Pack";
		}
	}
}
