using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// An enemy unit, spawned from its model's prefab (which holds its collider, animator and
    /// controller). Init gives it its health, weapon, melee and movement for its level; on death it
    /// stops shooting, lets bullets pass and sends EnemyDeathEvent.
    /// </summary>
    public class Enemy : Unit
    {
        public enum SourceTypes
        {
            Spawner,
            House
        }

        private static int _spawnCount;
        private IArmorDefinition _armorDefinition;
        private int _level;

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public System.Action<Enemy> OnEnemyDeath = enemy => { };

        /// <summary>
        /// Unique per spawned enemy; its shots carry it as their attacker ID.
        /// </summary>
        public string ID { get; private set; }

        public SourceTypes SourceType { get; set; }

        public EnemyDefinition EnemyDefinition { get; private set; }

        public IWeaponDefinition MeleeDefinition { get; private set; }

        /// <summary>
        /// The XP a kill gives: the base XP once per enemy level.
        /// </summary>
        public static int GetXpGained(int baseXp, int level)
        {
            return baseXp * level;
        }

        public void Init(EnemyDefinition enemyDefinition, IWeaponDefinition weaponDefinition, IWeaponDefinition meleeDefinition,
                         IArmorDefinition armorDefinition, IHealthDefinition healthDefinition, ModelDefinition modelDefinition,
                         List<Waypoint> targetWaypoints, List<GameObject> targetAims, int level, bool startAI)
        {
            EnemyDefinition = enemyDefinition;
            MeleeDefinition = meleeDefinition;
            _armorDefinition = armorDefinition;
            _level = level;
            ID = enemyDefinition.id + "_" + ++_spawnCount;

            Init(armorDefinition, healthDefinition, modelDefinition, Layers.ENEMY);
            HealthData.OnDeath += OnDeath;

            // A turret's controller is no UnitController and has no collider sizes to take.
            var unitController = GetComponent<UnitController>();
            if (unitController != null)
            {
                unitController.Init(modelDefinition, enemyDefinition);
            }

            InventoryData.Create(this, new[] { weaponDefinition }, enemyDefinition);
            gameObject.AddComponent<Weapon>().Init(targetAims, ID);
            gameObject.AddComponent<MeleeComponent>().Init(meleeDefinition, ID);
            MovementData.Create(this, Layers.WAYPOINT_ENEMY, enemyDefinition);
        }

        private void OnDeath()
        {
            collider.enabled = false;
            GetComponent<Weapon>().Stop();
            EventMessenger.Dispatch(new EnemyDeathEvent(ID, EnemyDefinition, _armorDefinition as EnemyArmorDefinition,
                                                        SourceType,
                                                        GetXpGained(EnemyDefinition.base_xp, _level), HealthData.KillInfo));
            OnEnemyDeath(this);
        }
    }
}
