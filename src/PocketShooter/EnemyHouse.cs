/*
 * Turns an enemy spawner's game object into a house that keeps spawning enemies from that spawner
 * until a maximum count is reached, and can show a destructible unit of its own. EnemySpawner
 * deserializes the house config and calls Init; Activate runs later, once the spawner is
 * triggered. Init must run first because it creates the live-enemy list and caches the house
 * prefab. ContinuousSpawn records each spawned Enemy in _liveEnemies and removes it on that
 * enemy's death event, which frees a slot under the concurrent cap. The house ends through
 * OnDeath, Despawn or Deactivate, and each of these removes its event subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter {

	public class EnemyHouse : LevelItemAbstract {

		/// <summary>
		/// Keys of the nested config dictionary; KEY_ENEMY_HOUSE holds the other keys inside the
		/// spawner's raw data.
		/// </summary>
		public const string KEY_ENEMY_HOUSE			= "enemy_house";
		public const string KEY_ENEMY_HOUSE_ID		= "enemy_house_id";
		public const string KEY_ENEMY_HOUSE_INTERVAL= "enemy_house_interval";
		public const string KEY_ENEMY_HOUSE_MAX		= "enemy_house_max";
		public const string KEY_ENEMY_HOUSE_CONCURRENT = "enemy_house_concurrent";

		public string EnemyHouseId;
		/// <summary>
		/// Spawn interval in milliseconds; Activate divides it by 1000, so 2500 waits 2.5 seconds
		/// between spawn attempts.
		/// </summary>
		public int EnemyHouseInterval;
		/// <summary>
		/// Compared by equality after each spawn, so a value of zero or below is never reached and
		/// spawning runs until Deactivate or Despawn.
		/// </summary>
		public int EnemyHouseMax;
		/// <summary>
		/// Cap on enemies alive at once; with 0, no enemy is ever spawned.
		/// </summary>
		public int EnemyHouseConcurrent;
		/// <summary>
		/// When false, the house has no unit of its own, so nothing can kill it and OnDeath never
		/// runs.
		/// </summary>
		public bool IsEnemyHouseVisible = true;

		public string ID { get; private set; }

		private GameObject _cachedResource;
		private EnemyDefinition _enemyHouseDefinition;
		private EnemyArmorDefinition _enemyHouseArmorDefinition;
		private EnemyHealthDefinition _enemyHouseHealthDefinition;
		private ModelDefinition _enemyHouseModelDefinition;
		private EnemySpawner _enemySpawner;

		private HealthData _healthData;
		private int _spawnedCount;
		private Unit _unit;
		private List<Enemy> _liveEnemies;
		private int _level;

		/// <summary>
		/// Resolves the house's own definitions at one random level and caches its prefab; an empty
		/// EnemyHouseId leaves all of this unset, and Activate then returns early too.
		/// </summary>
		public void Init() {
			if (string.IsNullOrEmpty(EnemyHouseId)) {
				return;
			}

			// Generate a id to track enemies that will come from this house
			ID = Guid.NewGuid().ToString();
			
			// No dependency injection; sorry!
			_enemySpawner = GetComponent<EnemySpawner>();
			
			PSAssert.IsNotNull(_enemySpawner, "enemy house needs enemy spawner");
			
			_liveEnemies = new List<Enemy>();
			
			MissionDefinitionBase mission = ServiceLocator.Get<IMissionService>().GetSelectedMission();
			// Unity's integer Random.Range excludes the maximum, so EnemyMin 3 and EnemyMax 6 give
			// a level of 3, 4 or 5.
			_level = UnityEngine.Random.Range(mission.EnemyMin, mission.EnemyMax);

			// Setup enemy spawner's definitions
			// Spawned enemies won’t each have there own level at the moment
			_enemyHouseDefinition = Definitions.Enemies.GetByID(EnemyHouseId);
			_enemyHouseArmorDefinition = Definitions.EnemiesArmors.Get(_enemyHouseDefinition.armor, _level);
			_enemyHouseHealthDefinition = Definitions.EnemyHealth.Get(_enemyHouseDefinition.health, _level);
			_enemyHouseModelDefinition = Definitions.EnemiesModels.Get(_enemyHouseDefinition.model, _level);

			// Cache object resource if Enemy House is visible
			if(IsEnemyHouseVisible) {
				string resourceName = EnemySpawner.MODELS_PREFAB_FOLDER + _enemyHouseModelDefinition.model;
				_cachedResource = ResourceLoader.GetResource<GameObject>(resourceName);
				
				PSAssert.IsNotNull(_cachedResource, 
				                   string.Format("unitGameObject cannot be null: {0} {1}", 
				              		EnemyHouseId, 
				              		_enemyHouseModelDefinition.model));
			}		
			
			// Listener for despawn all Enemies event
			EventMessenger.AddListener <DespawnAllEnemies>(OnMassDespawn);
		}

		/// <summary>
		/// Only the death handler is unhooked here; the mass-despawn listener stays until
		/// OnDestroy, OnDeath or Despawn removes it.
		/// </summary>
		private void OnDisable() {
			if (_healthData != null) {
				_healthData.OnDeath -= OnDeath;
			}
		}

		private void OnDestroy() {
			EventMessenger.RemoveListener <DespawnAllEnemies>(OnMassDespawn);
		}

		private void OnDrawGizmos() {
			Gizmos.DrawIcon(transform.position, "enemy_house_icon", true);
		}

		/// <summary>
		/// Runs when the house's own unit dies. The mass-despawn listener is removed first, so a
		/// later DespawnAllEnemies cannot reach a dying house. The kill is then reported with XP
		/// for the house level, spawning stops, and an on-death weapon, if one is set, splashes
		/// every player or enemy collider within its AOE range.
		/// </summary>
		private void OnDeath() {
			EventMessenger.RemoveListener <DespawnAllEnemies>(OnMassDespawn);

			EnemyDeathEvent e = new EnemyDeathEvent(ID, 
			                                        _enemyHouseDefinition, 
			                                        _enemyHouseArmorDefinition, 
			                                        Enemy.SourceTypes.Spawner, 
			                                        Enemy.GetXpGained(_enemyHouseDefinition.base_xp, _level), 
			                                        _healthData.KillInfo);
			EventMessenger.Dispatch(e);

			Deactivate();

			if (!string.IsNullOrEmpty(_enemyHouseDefinition.activated_ondeath)) {
				// The on-death weapon is always looked up at level 1, not at the house level.
				WeaponDefinition weaponDefinition = Definitions.EnemiesWeapons.Get(_enemyHouseDefinition.activated_ondeath, 1);
				Collider[] colliders = Physics.OverlapSphere(transform.position, weaponDefinition.AOERange, LayerMaskUtil.PLAYER_ENEMY);
			
				foreach (Collider col in colliders) {
					HealthData healthData = col.transform.GetComponent<HealthData>();
					
					if (healthData != null) {
						// Splash damage is credited to the house ID, flagged as a chain kill, and
						// reuses the victim's own burst ID.
						ShotInfo shotInfo = new ShotInfo{AttackerID = ID, BurstID = healthData.KillInfo.BurstID, ChainKill = true, HitLocation = col.transform.position};
						SplashDamageDealer.PerformSplashDamage(col.transform.position, col.transform.position, weaponDefinition, healthData, shotInfo);
					}
				}
			}

			// Destroys only this component; the house unit is a separately instantiated object.
			Destroy(this);
		}

		public void Activate() {
			if (string.IsNullOrEmpty(EnemyHouseId)) {
				return;
			}


			if (IsEnemyHouseVisible) {
				GameObject unitGO = Instantiate(_cachedResource, transform.position, transform.rotation) as GameObject;
				
				_unit = unitGO.AddComponent <Unit>();
				PSAssert.IsNotNull(_unit, "_unit should not be null");
				
				_unit.Init(_enemyHouseArmorDefinition, _enemyHouseHealthDefinition, _enemyHouseModelDefinition, "Enemy");
				
				_healthData = _unit.HealthData;
				_healthData.OnDeath += OnDeath;
			}

			StartCoroutine(ContinuousSpawn(EnemyHouseInterval / 1000.0f));
		}

		/// <summary>
		/// Stops tracking live enemies before the id check, so it also works on a house that Init
		/// skipped (its list is then null); the enemies themselves stay in the scene.
		/// </summary>
		public void Deactivate() {
			if (_liveEnemies != null) {
				foreach (Enemy enemy in _liveEnemies) {
					enemy.OnEnemyDeath -= OnEnemyDeath;
				}
				
				_liveEnemies.Clear();
			}

			if (string.IsNullOrEmpty(EnemyHouseId)) {
				return;
			}

			StopAllCoroutines();
		}

		private IEnumerator ContinuousSpawn(float delay) {
			WaitForSeconds wait = new WaitForSeconds(delay);

			while (true) {
				yield return wait;
				
				// A full house skips this tick and tries again after the next wait.
				if(_liveEnemies.Count < EnemyHouseConcurrent) {
					// The first spawn uses the definitions resolved in EnemySpawner.Init. Each
					// later spawn re-runs SetupDefinitions and CacheMesh, so the enemy type and
					// level can differ from spawn to spawn.
					if (_spawnedCount > 0) {
						_enemySpawner.SetupDefinitions();
						_enemySpawner.CacheMesh();
					}

					// Passing startAI true places the enemy at the spawner's position, and the
					// position argument is ignored.
					Enemy enemy = _enemySpawner.Spawn(startAI:true, position:default(Vector3));
					enemy.SourceType = Enemy.SourceTypes.House;
					enemy.OnEnemyDeath += OnEnemyDeath;
					
					_liveEnemies.Add(enemy);

					EventMessenger.Dispatch(new NewEnemyPlannedEvent(Enemy.SourceTypes.House, _enemyHouseDefinition));
					_spawnedCount++;
					
					// For example, with EnemyHouseMax 3 the third spawn ends the loop.
					if (_spawnedCount == EnemyHouseMax) {
						StopAllCoroutines();
						break;
					}
				}
			}
		}

		private void OnEnemyDeath(Enemy enemy) {
			enemy.OnEnemyDeath -= OnEnemyDeath;
			_liveEnemies.Remove(enemy);
		}

		/// <summary>
		/// Clears only the config fields; _spawnedCount and _liveEnemies are left untouched.
		/// </summary>
		public void Reset() {
			EnemyHouseId = string.Empty;
			EnemyHouseInterval = 0;
			EnemyHouseMax = 0;
			EnemyHouseConcurrent = 0;
		}

		/// <summary>
		/// Drops every subscription and the live-enemy list, then removes this component, which
		/// also stops its coroutine; spawned enemies are not destroyed here.
		/// </summary>
		public void Despawn() {
			EventMessenger.RemoveListener <DespawnAllEnemies>(OnMassDespawn);

			if (_healthData != null) {
				_healthData.OnDeath -= OnDeath;
			}

			foreach (Enemy enemy in _liveEnemies) {
				enemy.OnEnemyDeath -= OnEnemyDeath;
			}

			_liveEnemies.Clear();

			// Destroy the house
			Destroy(this);
		}

		/// <summary>
		/// Unity's overloaded == reports a destroyed component as null, so Despawn runs only while
		/// this component still exists; otherwise the editor is paused and an error is logged.
		/// </summary>
		private void OnMassDespawn(DespawnAllEnemies e) {
			// Note: Dependent on the order that listeners are removed during OnDeath (a negative) and RemoveAllEnemies
			// are called All Enemy Killed might not get fired when this condition happens (theoretically doesn't happen)
			EventMessenger.RemoveListener <DespawnAllEnemies>(OnMassDespawn);

			if (this != null) {
				Despawn();
			}
			else {
				Debug.Break();
				Debug.DebugBreak();
				PSAssert.Validate(false, "I hate threading...");
				PSDebug.LogError("I hate threading...");
			}
		}

		/// <summary>
		/// Raw data without KEY_ENEMY_HOUSE leaves the current fields unchanged. Values are unboxed
		/// as long, so each must be a boxed long, and a missing inner key throws.
		/// </summary>
		public void Deserialize(Dictionary<string, object> rawData) {
			if (!rawData.ContainsKey(KEY_ENEMY_HOUSE)) {
				// Does not have a house associated
				PSDebug.Log("House does not have a config associated");
				return;
			}

			Reset();
			Dictionary<string, object> data = (Dictionary<string, object>) rawData[KEY_ENEMY_HOUSE];
			
			EnemyHouseId = (string) data[KEY_ENEMY_HOUSE_ID];
			EnemyHouseInterval = Convert.ToInt32((long) data[KEY_ENEMY_HOUSE_INTERVAL]);
			EnemyHouseMax = Convert.ToInt32((long) data[KEY_ENEMY_HOUSE_MAX]);
			EnemyHouseConcurrent = Convert.ToInt32((long) data[KEY_ENEMY_HOUSE_CONCURRENT]);
		}

		/// <summary>
		/// Returns only the inner fields, which Deserialize expects to find under KEY_ENEMY_HOUSE.
		/// </summary>
		public Dictionary<string, object> Serialize() {
			Dictionary<string, object> data = new Dictionary<string, object> {
				{ KEY_ENEMY_HOUSE_ID, EnemyHouseId },
				{ KEY_ENEMY_HOUSE_INTERVAL, EnemyHouseInterval },
				{ KEY_ENEMY_HOUSE_MAX, EnemyHouseMax },
				{ KEY_ENEMY_HOUSE_CONCURRENT, EnemyHouseConcurrent }
			};
			
			return data;
		}
	}
}
