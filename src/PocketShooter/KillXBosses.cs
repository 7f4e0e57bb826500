/*
 * Counts deaths of enemies flagged as bosses toward the total that Init sets, broadcasts each
 * change, and reports through Completed. Start broadcasts the starting counts.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    [Serializable]
    public class KillXBosses : AbstractObjectiveCondition
    {
        public int Killed;
        public int Total;

        public System.Action<KillXBosses> Completed = delegate { };

        public void Init(int bosses)
        {
            Total = bosses;
        }

        void Start()
        {
            EventMessenger.Dispatch(new KillXBossesChangedEvent(Killed, Total));
        }

        void OnEnable()
        {
            EventMessenger.AddListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        void OnDisable()
        {
            EventMessenger.RemoveListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        /// <summary>
        /// Completed is invoked on every boss death once Killed has reached Total. With a total of
        /// 0, the first boss death completes the goal.
        /// </summary>
        private void OnEnemyDeath(EnemyDeathEvent e)
        {
            if (e.EnemyDefinition.is_boss)
            {
                Killed++;
                EventMessenger.Dispatch(new KillXBossesChangedEvent(Killed, Total));
                if (Killed >= Total)
                {
                    Completed(this);
                }
            }
        }
    }
}
