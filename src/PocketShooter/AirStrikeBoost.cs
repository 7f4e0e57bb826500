/*
 * Implements an air strike boost. IsUsable gathers the non-friendly colliders on the enemy layer
 * within 50 units of the player into a shared list. Execute plays the player's air strike
 * animation and drops one rocket per gathered target, up to the definition's maximum. IsUsable
 * must run before Execute, because it loads the definition and fills the list that Execute
 * consumes. Each pooled rocket spawns 15 units up over its target, next to a marker object that
 * the rocket destroys on impact.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class AirStrikeBoost : Boost
	{
		private const string AIRSTRIKE_ROCKET_PREFAB_NAME = "AirStrikeRocket";
		private const float AIRSTRIKE_ROCKET_INITIAL_HEIGHT = 15f;
		private const string DEFAULT_DEFINITION_ID = "1";
		private const float RADIUS_TO_SEARCH_TARGETS = 50f;

		private AirstrikeDefinition _airstrikeDefinition;
		private List<Collider> _hitTargets;
		private Transform _playerTransform;
		private Player _player;

		/// <summary>
		/// Resolves the player from the friendly unit tracker on first access and caches it.
		/// </summary>
		private Player Player
		{
			get {
				return _player ?? (_player = GameplaySingletons.Get<FriendlyUnitTracker>().Player);
			}
		}

		public override bool IsUsable()
		{
			if(_airstrikeDefinition == null)
			{
				_airstrikeDefinition = Definitions.Airstrike.GetByID(DEFAULT_DEFINITION_ID);
			}

			if(_playerTransform == null)
			{
				_playerTransform = Player.transform;
			}

			// A fresh list is built on each call, so targets from an earlier check never carry
			// over.
			_hitTargets = new List<Collider>();
			Collider[] hit = Physics.OverlapSphere(_playerTransform.position, RADIUS_TO_SEARCH_TARGETS, LayerMaskUtil.ENEMY);
			foreach(Collider hitCollider in hit)
			{
				EnemyDefinition enemyDefinition = hitCollider.transform.GetComponent<Enemy>().EnemyDefinition;
				
				if(enemyDefinition.IsFriendly())
				{
					continue;
				}
				
				_hitTargets.Add(hitCollider);
			}

			return _hitTargets != null && _hitTargets.Count > 0;
		}

		public override void Execute()
		{
			Player.AnimatorController.Play(AnimationType.AirStrike);
			DropRockets(_airstrikeDefinition.maximum_targets);
		}

		public override string GetName()
		{
			return "Air Strike";
		}

		private void DropRockets(int maximumTargets)
		{
			// Targets are taken in overlap order: with 5 found and a maximum of 3, only the first
			// 3 get rockets.
			for(int i = 0; i < _hitTargets.Count && i < maximumTargets; i++)
			{
				Collider target = _hitTargets[i];
				
				GameObject indicator = CreateIndicator(target);
				CreateRocket(indicator, target);
			}
			
			// The list is emptied, so a repeated Execute with no new IsUsable call drops nothing.
			_hitTargets.Clear();
		}

		private static GameObject CreateIndicator(Component target)
		{
			GameObject indicator = new GameObject("AirStrikeIndicator");
			indicator.transform.position = target.transform.position;
			indicator.AddComponent<AirStrikeIndicator>();
			return indicator;
		}

		private void CreateRocket(GameObject indicator, Component target)
		{
			Vector3 initialPosition = target.transform.position;
			initialPosition.x = target.transform.position.x;
			initialPosition.y = AIRSTRIKE_ROCKET_INITIAL_HEIGHT;
			initialPosition.z = target.transform.position.z;
			
			Transform rocket = SpawnHelper.Spawn(AIRSTRIKE_ROCKET_PREFAB_NAME, initialPosition, Quaternion.identity, SpawnHelper.PoolType.Default);
			AirStrikeBullet asb = rocket.GetComponent<AirStrikeBullet>();
			asb.Init(target.transform, indicator, _airstrikeDefinition.damage);
		}
	}
}
