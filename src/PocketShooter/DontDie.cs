/*
 * Turns player death events into objective callbacks while enabled. PlayerDying invokes OnDying,
 * and PlayerDied invokes OnFail with this component. It has no coins, points or text of its own
 * and reports its failure type as DontDie.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class DontDie : AbstractObjectiveCondition
    {
        public override ObjectiveFailure ObjectiveFailure { get { return ObjectiveFailure.DontDie; } }

        public System.Action<DontDie> OnFail = delegate { };
        public System.Action OnDying = delegate { };

        void OnEnable()
        {
            EventMessenger.AddListener<PlayerDying>(OnPlayerDying);
            EventMessenger.AddListener<PlayerDied>(OnPlayerDied);
        }

        protected void OnDisable()
        {
            EventMessenger.RemoveListener<PlayerDied>(OnPlayerDied);
            EventMessenger.RemoveListener<PlayerDying>(OnPlayerDying);
        }

        private void OnPlayerDied(PlayerDied e)
        {
            OnFail(this);
        }

        private void OnPlayerDying(PlayerDying e)
        {
            OnDying();
        }
    }
}
