using System;
using System.Collections.Generic;

namespace PocketShooter
{
    [Serializable]
    public class KillCoinAndPointTracker : AbstractObjectiveCondition
    {
        /// <summary>
        /// One table entry: how many times an ID was killed and the coin rate recorded at its first
        /// kill.
        /// </summary>
        public struct KillInfo
        {
            public int KillCount;
            public int CoinsPerKill;
        }

        private int _coinsEarned;
        private int _pointsEarned;
        private int _killCount;

        private Dictionary<string, KillInfo> _killList;

        private int _OrbKillCount;
        private int _OrbCoinsEarned;

        private int _CivilianKillCount;
        private int _CivilianCoinsEarned;

        public System.Action EnemyGotKilled = delegate { };

        void Awake()
        {
            _killList = new Dictionary<string, KillInfo>();
        }

        void OnEnable()
        {
            EventMessenger.AddListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        protected void OnDisable()
        {
            EventMessenger.RemoveListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        private void OnEnemyDeath(EnemyDeathEvent e)
        {
            // The orb ID is checked before friendliness, so a friendly unit with that ID still
            // counts as an orb.
            if (e.EnemyDefinition.ID() == "survive_brain_evil")
            {
                _OrbKillCount++;
                _OrbCoinsEarned += e.EnemyDefinition.coin_per_kill;
            }
            else if (e.EnemyDefinition.IsFriendly())
            {
                _CivilianKillCount++;
                _CivilianCoinsEarned += e.EnemyDefinition.coin_per_kill;
            }
            else
            {
                // Only ordinary enemies give points, and they are scaled by armor level: 5 points
                // per kill at level 3 adds 15.
                _pointsEarned += e.EnemyDefinition.point_per_kill * e.ArmorDefinition.Level;
                _coinsEarned += e.EnemyDefinition.coin_per_kill;
                _killCount++;
            }

            // Every death, orbs and civilians included, is added to the table by ID.
            AddEnemy(e.EnemyDefinition);
        }

        public override int NumberOfBonusCoinsAndPointsLines()
        {
            int lines = 1;
            lines += IsSurvivalWithOrbsAndSci() ? 2 : 0;
            return lines;
        }

        public override int CoinsEarned(int subgoalNumber)
        {
            switch (subgoalNumber)
            {
                case 1:
                    return _coinsEarned;
                case 2:
                    return _OrbCoinsEarned;
                case 3:
                    return _CivilianCoinsEarned;
                default:
                    return 0;
            }
        }

        public override int PointsEarned(int subgoalNumber)
        {
            switch (subgoalNumber)
            {
                case 1:
                    return _pointsEarned;
                case 2:
                case 3:
                    return 0;
                default:
                    return 0;
            }
        }

        public override string GoalText(int subgoalNumber)
        {
            switch (subgoalNumber)
            {
                case 1:
                    return string.Format("{0} Enemies Killed", _killCount);
                case 2:
                    return string.Format("{0} Orbs Killed", _OrbKillCount);
                case 3:
                    return string.Format("{0} Civilians Killed", _CivilianKillCount);
                default:
                    return string.Empty;
            }
        }

        public int KillCount()
        {
            return _killCount;
        }

        /// <summary>
        /// Returns the live dictionary, so callers see later kills and can change its entries.
        /// </summary>
        public Dictionary<string, KillInfo> KillStats()
        {
            return _killList;
        }

        /// <summary>
        /// KillInfo is a struct, so an existing entry is copied out, incremented and written back;
        /// changing only the copy would leave the table unchanged. CoinsPerKill is taken from the
        /// first kill of each ID.
        /// </summary>
        void AddEnemy(EnemyDefinition enemy)
        {
            if (_killList.ContainsKey(enemy.ID()))
            {
                KillInfo info = _killList[enemy.ID()];
                info.KillCount++;
                _killList[enemy.ID()] = info;
            }
            else
            {
                KillInfo info = new KillInfo();
                info.KillCount = 1;
                info.CoinsPerKill = enemy.coin_per_kill;
                _killList.Add(enemy.ID(), info);
            }
        }

        /// <summary>
        /// The good brain ID has no bucket of its own in OnEnemyDeath; it only switches on the
        /// extra lines here.
        /// </summary>
        private bool IsSurvivalWithOrbsAndSci()
        {
            return _killList.ContainsKey("survive_brain_evil") || _killList.ContainsKey("survive_brain_good");
        }
    }
}
