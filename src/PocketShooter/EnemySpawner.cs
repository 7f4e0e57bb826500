/*
 * Reads one level spawner's config, picks an enemy type and level, caches the matching prefab and,
 * once activated, instantiates Enemy units from it. Init must run first: it fetches the selected
 * mission, which Deserialize and SetupDefinitions branch on, then resolves definitions, loads the
 * prefab and attaches a TrackPlayerRange. Activation comes from the player reaching the tracker or
 * from another spawner in the same nonzero Group broadcasting ActivateSpawnerEvent. Without an
 * EnemyHouse, the spawner spawns once after an optional delay and then removes itself; with one,
 * the house drives repeated Spawn calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiniJSON;
using UnityEngine;

namespace PocketShooter {

	/// <summary>
	/// spawns enemies, post update definitions are invalidated
	/// </summary>
	[Serializable]
	public class EnemySpawner : LevelItemAbstract {

		public const string MODELS_PREFAB_FOLDER= "Characters/Enemies/";
		/// <summary>
		/// An enemy id equal to this makes SetupDefinitions fail, so Init destroys the spawner.
		/// </summary>
		public const string NONE            	= "none";

		public const string CLASS_NAME			= "EnemySpawner";
		
		public const string KEY_GROUP			= "group";
		public const string KEY_SUBGROUP        = "subgrp";
		public const string KEY_DELAY_MIN		= "delayMin";
		public const string KEY_DELAY_MAX		= "delayMax";

		public const string KEY_ENCOUNTER		= "encounter"; // identifies raid level encounter #

		public const string KEY_ROTATION_X		= "rotationX";
		public const string KEY_ROTATION_Y		= "rotationY";
		public const string KEY_ROTATION_Z		= "rotationZ";
		public const string KEY_ROTATION_W		= "rotationW";

		/// <summary>
		/// Marks that no encounter was read; Deserialize asserts that a loaded value never equals
		/// it.
		/// </summary>
		public const int ENCOUNTER_DEF_VAL		= 999;
		public const int DELAY_MIN_DEF_VAL		= 0;
		public const int DELAY_MAX_DEF_VAL		= 0;

		public EnemyDefinition EnemyDefinition { get; private set; }
		public IWeaponDefinition WeaponDefinition { get; private set; }
		public IWeaponDefinition MeleeDefinition { get; private set; }
		public IArmorDefinition ArmorDefinition { get; private set; }
		public IHealthDefinition HealthDefinition { get; private set; }
		public ModelDefinition ModelDefinition { get; private set; }

		public int Group						= 0;
		public int SubGroup						= 0;
		/// <summary>
		/// Parallel lists filled from the data JSON: Enemies[i] is drawn with weight Weights[i] in
		/// GetRandomEnemy.
		/// </summary>
		[HideInInspector]
		public List<string> Enemies        	    = null;
		[HideInInspector]
		public List<int> Weights         		= null;

		public int Encounter                    = ENCOUNTER_DEF_VAL;
		public List<Waypoint> TargetWaypoints	= null;
		public List<GameObject> TargetAims      = null;

		public int DelayInMSMin					= DELAY_MIN_DEF_VAL;
		public int DelayInMSMax					= DELAY_MIN_DEF_VAL;

		private UnityEngine.Object _cachedResource;
		private TrackPlayerRange _trackPlayerRange;
		private MissionDefinitionBase _missionDefinition;
        private EnemyHouse _enemyHouse;

		private int _enemyLevel;

		/// <summary>
		/// Returns false, after destroying this component, when no enemy can be resolved. A
		/// NewEnemyPlannedEvent is sent here once, unless a hidden house is attached; in that case
		/// each house spawn reports itself instead.
		/// </summary>
		public bool Init(Dictionary<string, object> rawData) {
			// Fetched before Deserialize because Deserialize branches on IsRaidMission.
			_missionDefinition = ServiceLocator.Get<IMissionService>().GetSelectedMission();
			PSAssert.Validate(_missionDefinition != null, "invalid mission definition");

			Deserialize(rawData);

			if (!SetupDefinitions()) {
				Destroy(this);
				return false;
			}

			CacheMesh();
			CreateTrackPlayerRange();

			_enemyHouse = GetComponent<EnemyHouse>();
			if (_enemyHouse != null) {
				_enemyHouse.Init();
				if (_enemyHouse.IsEnemyHouseVisible) {
					EventMessenger.Dispatch(new NewEnemyPlannedEvent(Enemy.SourceTypes.Spawner, EnemyDefinition));
				}
			}
			else {
				EventMessenger.Dispatch(new NewEnemyPlannedEvent(Enemy.SourceTypes.Spawner, EnemyDefinition));
			}

			EventMessenger.AddListener <ActivateSpawnerEvent>(OnSpawnerActivate);
			
			return true;
		}

		/// <summary>
		/// Chooses an enemy id and level, then resolves the weapon, melee, armor, health and model
		/// definitions at that level. Normal missions draw a random level and a weighted random
		/// enemy; raid missions take both from the raid model by Encounter. Returns false when no
		/// id is found or the id is NONE. Each call replaces the definitions resolved before.
		/// </summary>
		public bool SetupDefinitions() {
			string id;

			if (!_missionDefinition.IsRaidMission) {
				// determine random enemy to spawn and the enemy's level
				EnemyProbability randomEnemy;
				// Integer Random.Range excludes EnemyMax, so 1 and 4 give levels 1 to 3.
				_enemyLevel = UnityEngine.Random.Range(_missionDefinition.EnemyMin, _missionDefinition.EnemyMax);
				PSAssert.Validate(_enemyLevel > 0, "enemy level should be greater 0");
				
				randomEnemy = GetRandomEnemy();
				PSAssert.IsNotNull(randomEnemy, "failed getting random enemy probability");
				if (randomEnemy == null) {
					return false;
				}

				id = randomEnemy.EnemyId;
			}
			else {
				SMRaidPlayModel model = ServiceLocator.Get<IRaidPlayService>().RaidPlayModel;

				_enemyLevel = model.CurrentEnemyLevel;

				id = model.GetEnemyForEncounter(Encounter);
				PSDebug.Log("SetupDefintion: enounter: {0} enemyID {1} raid: {2}", Encounter, id, model.CurrentRaidDefinition.ID());

				if (id == null) {
					return false;
				}
			}

			if (id == NONE) {
				return false;
			}
		
			EnemyDefinition enemyDefinition = Definitions.Enemies.GetByIDAndLevel(id, _enemyLevel);

			PSAssert.IsNotNull(enemyDefinition, "enemy definition not found: {0} level: {1}", id, _enemyLevel);

			EnemyDefinition = enemyDefinition;
			
			WeaponDefinition = Definitions.EnemiesWeapons.Get(EnemyDefinition.weapon, _enemyLevel);
			MeleeDefinition = Definitions.EnemiesWeapons.Get(EnemyDefinition.weapon_melee, _enemyLevel);
			ArmorDefinition = Definitions.EnemiesArmors.Get(EnemyDefinition.armor, _enemyLevel);
			HealthDefinition = Definitions.EnemyHealth.Get(EnemyDefinition.health, _enemyLevel);
			ModelDefinition = Definitions.EnemiesModels.Get(EnemyDefinition.model, _enemyLevel);
			
			return true;
		}
		
		/// <summary>
		/// Reads ModelDefinition, so it must follow a successful SetupDefinitions.
		/// </summary>
		public void CacheMesh() {
			PSAssert.IsNotNull(ModelDefinition, "must have a model definition");

			string resourceName = MODELS_PREFAB_FOLDER + ModelDefinition.model;
			_cachedResource = ResourceLoader.GetResource <GameObject>(resourceName);

			PSAssert.IsNotNull(_cachedResource, "could not get resource for {0}", resourceName);
		}

		/// <summary>
		/// Hooks the tracker's Dispatch range to OnPlayerDetected and initializes the tracker with
		/// the enemy's range_spawn.
		/// </summary>
		private void CreateTrackPlayerRange() {
			_trackPlayerRange = this.AddComponent <TrackPlayerRange>();
			_trackPlayerRange.OnDetected[TrackPlayerRange.Range.Dispatch] += OnPlayerDetected;
			_trackPlayerRange.Init(EnemyDefinition.range_spawn);
		}

		/// <summary>
		/// Resets all config first, so any key missing from rawData falls back to its default. A
		/// null mission is treated as a normal mission. Only the normal branch reads Group, the
		/// weighted enemy list (a JSON string under KEY_DATA) and the EnemyHouse config; a raid
		/// spawner reuses Encounter as its Group.
		/// </summary>
		public void Deserialize(Dictionary<string, object> rawData) {
			PSAssert.Validate(rawData != null, "invalid dictionary parameter");
			PSAssert.Validate(rawData.ContainsKey(KEY_ID), "deserialized dictionary must contain key id");

			Reset();

			if (_missionDefinition == null || !_missionDefinition.IsRaidMission) {
				if (rawData.ContainsKey(KEY_GROUP)) {
					// Numbers are unboxed as long before being narrowed to int, so each value must
					// be a boxed long.
					Group = Convert.ToInt32((long) rawData[KEY_GROUP]);
				}

				if (rawData.ContainsKey(KEY_ENCOUNTER)) {
					Encounter = Convert.ToInt32((long) rawData[KEY_ENCOUNTER]);
					PSAssert.Validate(Encounter != ENCOUNTER_DEF_VAL, "deserialized default value");
				}
				DeserializeBasicThings(rawData);

				if (rawData.ContainsKey(KEY_DATA)) {
					DeserializeEnemiesProbability((Dictionary<string, object>) Json.Deserialize((string) rawData[KEY_DATA]));
				}

                _enemyHouse = GetComponent<EnemyHouse>();
                if (_enemyHouse != null) {
                    _enemyHouse.Deserialize(rawData);
                }
			}
			else {
				// this is a raid level, use a different rack for tracking 
				if (rawData.ContainsKey(KEY_ENCOUNTER)) {
					Encounter = Convert.ToInt32((long) rawData[KEY_ENCOUNTER]);
					PSAssert.Validate(Encounter != ENCOUNTER_DEF_VAL, "deserialized default value");

					// encounter numbers can be used for group ID as well
					Group = Encounter;
					PSAssert.Validate(!rawData.ContainsKey(KEY_GROUP), "encounter files should not have groups!");
					PSAssert.Validate(!rawData.ContainsKey(KEY_DATA), "encounter files should not have data!");
				}
				DeserializeBasicThings(rawData);
			}
		}

		private void DeserializeBasicThings(Dictionary<string, object> rawData) {
			DeserializeSubGroup(rawData);
			DeserializeDelay(rawData);
			DeserializeRotation(rawData);
		}

		private void DeserializeSubGroup(Dictionary <string, object> rawData) {
			if (rawData.ContainsKey(KEY_SUBGROUP)) {
				SubGroup = Convert.ToInt32((long) rawData[KEY_SUBGROUP]);
			}
		}

		private void DeserializeDelay(Dictionary<string, object> rawData) {
			if (rawData.ContainsKey(KEY_DELAY_MIN)) {
				DelayInMSMin = Convert.ToInt32((long) rawData[KEY_DELAY_MIN]);
			}

			if (rawData.ContainsKey(KEY_DELAY_MAX)) {
				DelayInMSMax = Convert.ToInt32((long) rawData[KEY_DELAY_MAX]);
			}

			// With both delays at their default of 0 there is no wait; SpawnRoutine waits only
			// when DelayInMSMax is above 0.
			PSAssert.Validate(DelayInMSMin >= 0, "minimum delay should be nonnegative!");
			PSAssert.Validate(DelayInMSMax >= 0, "maximum delay should be nonnegative!");
			PSAssert.Validate(DelayInMSMin <= DelayInMSMax, "minimum delay should not exceed maximum delay");
		}

		/// <summary>
		/// Needs all four components as invariant-culture strings, so "0.5" parses the same under
		/// any locale. If any component is missing or malformed, the exception is caught and the
		/// transform's rotation stays as it was.
		/// </summary>
		private void DeserializeRotation(Dictionary<string, object> rawData) {
			try {
				float x = float.Parse((string) rawData[KEY_ROTATION_X], CultureInfo.InvariantCulture);
				float y = float.Parse((string) rawData[KEY_ROTATION_Y], CultureInfo.InvariantCulture);
				float z = float.Parse((string) rawData[KEY_ROTATION_Z], CultureInfo.InvariantCulture);
				float w = float.Parse((string) rawData[KEY_ROTATION_W], CultureInfo.InvariantCulture);
				transform.rotation = new Quaternion(x, y, z, w);
			}
			catch (Exception ex) {
				// this means the levelfile was made with an earlier version of the spawner with no rotation data
				// use default rotation in this case
				Debug.LogWarning("You need to re-save the level configuration if you want to use angular shooting behaviour " + ex);
			}
		}

		/// <summary>
		/// Appends one entry per JSON key, keeping each id and its weight at the same index; for
		/// example, {"a":3,"b":1} adds a with 3 and b with 1.
		/// </summary>
		private void DeserializeEnemiesProbability(Dictionary<string, object> rawData) {
			foreach (KeyValuePair<string, object> kvp in rawData) {
				Enemies.Add(kvp.Key);
				long weight = (long) kvp.Value;
				Weights.Add((int) weight);
			}
		}

		/// <summary>
		/// Replaces the lists instead of clearing them, and also clears the attached house's config
		/// once the house has been looked up.
		/// </summary>
		public void Reset() {
			Enemies = new List<string>();
			Weights = new List<int>();
			Group = 0;
			SubGroup = 0;
			Encounter = ENCOUNTER_DEF_VAL;

			DelayInMSMin = DELAY_MIN_DEF_VAL;
			DelayInMSMax = DELAY_MAX_DEF_VAL;

			if (_enemyHouse != null) {
				_enemyHouse.Reset();
			}
		}

		/// <summary>
		/// Activate runs before the broadcast because it removes this spawner's
		/// ActivateSpawnerEvent listener, so the spawner never handles its own event; other
		/// spawners in the same Group then activate.
		/// </summary>
		private void OnPlayerDetected() {
			Activate();
			EventMessenger.Dispatch(new ActivateSpawnerEvent(Group));
		}

		private void OnSpawnerActivate(ActivateSpawnerEvent e) {
			// Group 0 means ungrouped, and such a spawner activates only through its own range
			// tracker.
			if (Group != 0 && e.Group == Group) {
				Activate();
			}
		}

		/// <summary>
		/// Removes the tracker and the group listener first, so neither trigger can fire again.
		/// Then either the house takes over or a single delayed spawn starts.
		/// </summary>
		public void Activate() {
			DestroyTrackPlayerRange();

            if (_enemyHouse != null) {
                _enemyHouse.Activate();
            }
            else {
                StartCoroutine("SpawnRoutine");
            }
		}

		private IEnumerator SpawnRoutine() {
			if (DelayInMSMax > 0) {
				// Integer Random.Range excludes the maximum: 500 and 1500 give 500 to 1499 ms,
				// which becomes 0.5 to 1.499 seconds.
				float delay = UnityEngine.Random.Range(DelayInMSMin, DelayInMSMax);
				yield return new WaitForSeconds(delay / 1000.0f);
			}

			// The optional spawn effect plays at the spawner, raised by spawn_vfx_y_offset, and
			// the enemy appears vfx_to_spawn_delay seconds later.
			if (!string.IsNullOrEmpty(EnemyDefinition.spawn_vfx)) {
				Vector3 location = transform.position;
				location.y += EnemyDefinition.spawn_vfx_y_offset;
				EffectFactory.SpawnEffect(EnemyDefinition.spawn_vfx, location, Quaternion.AngleAxis(90, Vector3.right), true, 5f);
				Audio.PlaySFX("sfx_enm_general_spawn", 1, UnityEngine.Camera.main.transform);
				yield return new WaitForSeconds(EnemyDefinition.vfx_to_spawn_delay);
			}
			Spawn();
			// Each spawner spawns once on this path: the component removes itself once the enemy
			// exists.
			Destroy(this);
		}

		/// <summary>
		/// Spawns an enemy 50 units above the main camera without starting its AI, and destroys it
		/// one second later; the spawner itself stays.
		/// </summary>
		public void PreSpawn() {
			Vector3 p = Camera.main.transform.position;
			Vector3 pos = new Vector3(p.x, p.y + 50f, p.z);
			Enemy enemy = Spawn(false, pos);
			
			if (enemy != null) {
				UnityEngine.Object.Destroy(enemy.gameObject, 1f);
			}
		}

		/// <summary>
		/// Spawn the specified startAI.
		/// </summary>
		/// <param name='startAI'>
		/// If set to <c>true</c> spawn enemy at our location and start it.
		/// </param>
		public Enemy Spawn(bool startAI = true, Vector3 position = default(Vector3)) {
			// With startAI true, the spawner's own position is used and the position argument is
			// ignored, which is why PreSpawn passes false.
			Vector3 spawnPosition = startAI ? transform.position : position;

			GameObject unitGo = Instantiate(_cachedResource, spawnPosition, transform.rotation) as GameObject;
			PSAssert.Validate(unitGo != null, "could not instantiate " + _cachedResource);

			Enemy enemyUnit = unitGo.AddComponent <Enemy>();
			PSAssert.Validate(enemyUnit != null, "could not add enemy component");
			
			enemyUnit.Init(EnemyDefinition, WeaponDefinition, MeleeDefinition, 
			               ArmorDefinition, HealthDefinition, ModelDefinition, 
			               TargetWaypoints, TargetAims, _enemyLevel, startAI);

			MovementData mvtData = enemyUnit.GetComponent <MovementData>();
			// The enemy's MovementData gets this object's Waypoint, which is null when the object
			// has none.
			mvtData.Waypoint = GetComponent <Waypoint>();
			
			return enemyUnit;
		}

		/// <summary>
		/// Stops whichever spawn path is running, clears the config and removes this component.
		/// </summary>
		public void Deactivate() {
			DestroyTrackPlayerRange();

            if (_enemyHouse != null) {
                _enemyHouse.Deactivate();
            }
            else {
                StopAllCoroutines();
            }

            Reset();
			Destroy(this);
		}

		private void OnDisable() {
			DestroyTrackPlayerRange();
		}

		private void DestroyTrackPlayerRange() {
			EventMessenger.RemoveListener <ActivateSpawnerEvent>(OnSpawnerActivate);

			if (_trackPlayerRange != null) {
				_trackPlayerRange.OnDetected[TrackPlayerRange.Range.Dispatch] -= OnPlayerDetected;
				Destroy(_trackPlayerRange);
			}
		}

		/// <summary>
		/// Weighted draw: r is uniform from 0 to total-1, and the first entry whose running sum
		/// exceeds r wins. With weights 3 and 1 (total 4), r from 0 to 2 picks the first entry and
		/// r 3 picks the second. No entries, or all weights zero, return null.
		/// </summary>
		private EnemyProbability GetRandomEnemy() {
			int total = 0;
			List<EnemyProbability> enemiesProbabilities = new List<EnemyProbability>(); 
			PSAssert.Validate(Weights.Count == Enemies.Count, "Enemies and Weights have some inconsistency!");
			// Setting probabilities
			for (int i = 0; i < Enemies.Count; i++) {
				string enemyId = Enemies[i];
				int weight = Weights[i];
				EnemyProbability enemyProbability = new EnemyProbability(enemyId, weight);
				enemiesProbabilities.Add(enemyProbability);
				total += weight;
			}
			// Getting enemy
			int r = UnityEngine.Random.Range(0, total);
			int previous = 0;
			foreach(EnemyProbability enemyProbability in enemiesProbabilities) {
				if (r < enemyProbability.Weight + previous) {
					return enemyProbability;
				}
				previous += enemyProbability.Weight;
			}
			return null;
		}
		
		/// <summary>
		/// Reads the Id of the UniqueIdentifier on the same object.
		/// </summary>
		public string ID()
		{
			return GetComponent<UniqueIdentifier>().Id;
		}
	}

	/// <summary>
	/// Pairs an enemy id with its weight for GetRandomEnemy.
	/// </summary>
	class EnemyProbability {
		public string EnemyId;
		public int Weight;

		public EnemyProbability(string enemyId, int weight) {
			EnemyId = enemyId;
			Weight = weight;
		}
	}
}
