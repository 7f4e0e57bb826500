/*
 * Keeps the player's latest health from health-changed events, clamped at 0, and turns it into an
 * end-of-level coin bonus at the rate Init sets per percent point. Until a health event arrives
 * the stored health is 0, so the bonus line is hidden and pays nothing.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    [Serializable]
    public class HealthRemainingRewardTracker : AbstractObjectiveCondition
    {
        private float _currentHealth;
        private float _coinsPerHP;

        void Awake()
        {
            _currentHealth = 0;
        }

        public void Init(float coinsPerHP)
        {
            _coinsPerHP = coinsPerHP;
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
            _currentHealth = Mathf.Max(e.HealthData.CurrentHealth, 0.0f);
        }

        public override int NumberOfBonusCoinsAndPointsLines()
        {
            return HealthPercent() > 0 ? 1 : 0;
        }

        public override int CoinsEarned(int subgoalNumber)
        {
            return Mathf.FloorToInt(HealthPercent() * _coinsPerHP);
        }

        public override string GoalText(int subgoalNumber)
        {
            return string.Format("{0}% Player HP Remaining", HealthPercent());
        }

        #region private methods

        /// <summary>
        /// Health is measured against a fixed 200: 150 health gives floor(75.0) = 75 percent, and
        /// at 2 coins per point CoinsEarned pays 150.
        /// </summary>
        private int HealthPercent()
        {
            return Mathf.FloorToInt(_currentHealth / 200f * 100.0f);
        }

        #endregion
    }
}
