/*
 * Tracks a kill-everything goal. Each planned enemy that passes the source filter raises Total,
 * each such death raises Killed, and every change is broadcast as a changed event. Start
 * broadcasts the starting counts.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class KillAllEnemies : AbstractObjectiveCondition
    {
        public int Killed;
        public int Total;

        private bool _onlySpawnerKills;

        public System.Action<KillAllEnemies> Completed = delegate { };
        public System.Action EnemyGotKilled = delegate { };
        
        public void Init(bool requireOnlySpawnerKills)
        {
            _onlySpawnerKills = requireOnlySpawnerKills;
        }

        void Start()
        {
            EventMessenger.Dispatch(new KillAllEnemiesChangedEvent(Killed, Total));
        }

        void OnEnable()
        {
            EventMessenger.AddListener<NewEnemyPlannedEvent>(OnEnemyInit);
            EventMessenger.AddListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        protected void OnDisable()
        {
            EventMessenger.RemoveListener<NewEnemyPlannedEvent>(OnEnemyInit);
            EventMessenger.RemoveListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        /// <summary>
        /// When only spawner kills are required, enemies from other sources count toward neither
        /// Total nor Killed; otherwise every enemy counts.
        /// </summary>
        private void OnEnemyInit(NewEnemyPlannedEvent e)
        {
            if (e.SourceType == Enemy.SourceTypes.Spawner || !_onlySpawnerKills)
            {
                Total++;
                EventMessenger.Dispatch(new KillAllEnemiesChangedEvent(Killed, Total));
            }
        }

        private void OnEnemyDeath(EnemyDeathEvent e)
        {
            if (e.SourceType == Enemy.SourceTypes.Spawner || !_onlySpawnerKills)
            {
                Killed++;
                EventMessenger.Dispatch(new KillAllEnemiesChangedEvent(Killed, Total));
                // Completed is invoked on every counted death that leaves Killed at or above
                // Total, not only on the first such death.
                if (Killed >= Total)
                {
                    Completed(this);
                }
            }
        }
    }
}
