using System;
namespace PocketShooter {
    /// <summary>
    /// One playable mission: the scene, the enemy config and the goals that ObjectivesHandler turns
    /// into checkers. The Is*/Has* flags are derived from the type column and the goal columns.
    /// </summary>
    [Serializable]
    public class MissionDefinitionBase : Definition {
        /// <summary>
        /// An empty type cell keeps the first member, so such a row is a story mission.
        /// </summary>
        public enum MissionType {
            story,
            raid_droid,
            raid_bionic,
            raid_reptile,
            tournament,
            bureau
        }

        protected MissionType type;
        [MustExistScene]
        public string level;
        public string enemy_config;
        [MustCrossCheckWith(IdType.LoadingScreen, false)]
        public string story_type;
        /// <summary>
        /// Seconds to defuse the bomb; above 0 it makes a timer mission.
        /// </summary>
        public int goal_timer;
        public int survive_timer;
        public int goal_health;
        public int bosses;
        public int scientist_pcs;
        public float coins_per_hp_left;
        public bool track_kills;
        public bool require_only_spawner;
        public bool clear_on_complete;
        protected string atlas;
        protected string lightmap;
        protected string mood;
        /// <summary>
        /// Enemy levels are rolled from enemy_min up to, but not including, enemy_max.
        /// </summary>
        [MustBePositiveInt]
        protected int enemy_min;
        [MustBePositiveInt]
        protected int enemy_max;
        protected int enemy_level;
        protected float cost_multiplier;
        /// <summary>
        /// An empty cell leaves it false, and then dying ends the level.
        /// </summary>
        protected bool revive_enabled;
        protected bool cheat_mode;

        public MissionDefinitionBase() {}

        public MissionType Type { get { return type; } }

        public string Atlas { get { return atlas; } }

        public string Lightmap { get { return lightmap; } }

        public string Mood { get { return mood; } }

        public int EnemyMin { get { return enemy_min; } }

        public int EnemyMax { get { return enemy_max; } }

        public int EnemyLevel { get { return enemy_level; } }

        public float CostMultiplier { get { return cost_multiplier; } }

        public bool ReviveEnabled { get { return revive_enabled; } }

        public bool IsCheatMode { get { return cheat_mode; } }

        public bool IsStoryMission { get { return type == MissionType.story; } }

        public bool IsRaidMission {
            get {
                return type == MissionType.raid_droid
                    || type == MissionType.raid_bionic
                    || type == MissionType.raid_reptile;
            }
        }

        public bool IsTournamentMission { get { return type == MissionType.tournament; } }

        public bool IsBureauMission { get { return type == MissionType.bureau; } }

        public bool IsTimerMission { get { return goal_timer > 0; } }

        public bool IsScientistMission { get { return scientist_pcs > 0; } }

        public bool IsBossMission { get { return bosses > 0; } }

        /// <summary>
        /// Killing all enemies is the goal of every mission that sets no other way to win (no
        /// timer, scientist or boss goal), so each level has at least one goal to complete.
        /// </summary>
        public bool IsKillAllEnemiesMission {
            get { return !IsTimerMission && !IsScientistMission && !IsBossMission; }
        }

        public bool HasCoinsPerHP { get { return coins_per_hp_left > 0; } }

        public override bool IsTest {
            get { return id.StartsWith("_test_"); }
        }
    }
}
