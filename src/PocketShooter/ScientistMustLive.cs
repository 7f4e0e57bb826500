/*
 * Fails the level's objective when the escorted scientist dies. Enabling subscribes to friendly
 * spawn events; a spawn flagged as the scientist stores its health data and hooks its death, which
 * raises OnFail with this condition. Disabling removes both subscriptions.
 */
using System;

namespace PocketShooter
{
    /// <summary>
    /// The scientist of a scientist mission must live: its death fails the level.
    /// </summary>
    [Serializable]
    public class ScientistMustLive : AbstractObjectiveCondition
    {
        private HealthData _scientistHealth;

        public override ObjectiveFailure ObjectiveFailure { get { return ObjectiveFailure.ScientistMustLive; } }

        /// <summary>
        /// The empty delegate default lets OnFail be invoked without a null check.
        /// </summary>
        public System.Action<AbstractObjectiveCondition> OnFail = delegate { };
        public System.Action<AbstractObjectiveCondition> OnFinished = delegate { };

        void OnEnable()
        {
            EventMessenger.AddListener<FriendlySpawnedEvent>(OnFriendlySpawned);
        }

        protected void OnDisable()
        {
            EventMessenger.RemoveListener<FriendlySpawnedEvent>(OnFriendlySpawned);
            // Null until a scientist has spawned, so disabling before then unhooks only the spawn
            // listener.
            if (_scientistHealth != null)
            {
                _scientistHealth.OnDeath -= OnScientistDied;
            }
        }

        private void OnFriendlySpawned(FriendlySpawnedEvent e)
        {
            if (e.IsScientist)
            {
                _scientistHealth = e.Unit.HealthData;
                _scientistHealth.OnDeath += OnScientistDied;
            }
        }

        private void OnScientistDied()
        {
            OnFail(this);
        }
    }
}
