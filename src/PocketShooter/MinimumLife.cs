/*
 * Watches the player's health for the minimum-life objective: while the component is enabled, each
 * health change is compared with the limit that Init sets, and OnFail is raised on a drop below
 * it. Until Init runs the limit is 0, so only a health below 0 would fail.
 */
using System;

namespace PocketShooter
{
    /// <summary>
    /// The player's health must stay at or above the mission's goal_health; a lower health fails
    /// the level.
    /// </summary>
    [Serializable]
    public class MinimumLife : AbstractObjectiveCondition
    {
        private int _minimumHealth;

        public override ObjectiveFailure ObjectiveFailure { get { return ObjectiveFailure.MinimumLife; } }

        public System.Action<MinimumLife> OnFail = delegate { };

        public void Init(int minimumHealth)
        {
            _minimumHealth = minimumHealth;
        }

        void OnEnable()
        {
            EventMessenger.AddListener<PlayerHealthChangedEvent>(OnHealthChange);
        }

        protected void OnDisable()
        {
            EventMessenger.RemoveListener<PlayerHealthChangedEvent>(OnHealthChange);
        }

        private void OnHealthChange(PlayerHealthChangedEvent e)
        {
            // The comparison is strict, so with a limit of 20 a health of 20 passes and 19 fails.
            if (e.HealthData.CurrentHealth < _minimumHealth)
            {
                // Every change that stays below the limit raises OnFail again, not only the first.
                OnFail(this);
            }
        }
    }
}
