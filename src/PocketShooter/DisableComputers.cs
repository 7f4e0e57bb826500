/*
 * Counts computer-disabled events against a required number, reports through OnFinished when the
 * count reaches that number, and turns the count into coins. It listens only while enabled,
 * because OnEnable adds the handler and OnDisable removes it.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    [Serializable]
    public class DisableComputers : AbstractObjectiveCondition
    {
        [field: SerializeField]
        public int ComputersRequired { get; private set; }

        [field: SerializeField]
        public int ComputersDisabled { get; private set; }

        public override ObjectiveFailure ObjectiveFailure { get { return ObjectiveFailure.DisableComputers; } }

        public System.Action<AbstractObjectiveCondition> OnFinished = delegate { };

        private int _coinsPerDisabledComputer;

        public void Init(int computersRequired, int coinsPerDisabledComputer)
        {
            PSAssert.Validate(computersRequired >= 0, "number of computers required to disable should not be negative");
            PSAssert.Validate(coinsPerDisabledComputer >= 0, "coins per disabled computer should not be negative");

            ComputersRequired = computersRequired;
            _coinsPerDisabledComputer = coinsPerDisabledComputer;
        }

        void OnEnable()
        {
            EventMessenger.AddListener<ComputerDisabledEvent>(OnComputerDisabled);
        }

        void OnDisable()
        {
            EventMessenger.RemoveListener<ComputerDisabledEvent>(OnComputerDisabled);
        }

        /// <summary>
        /// OnFinished fires only on the event that makes the count equal the requirement. Later
        /// events push the count past it without firing again. A requirement of 0 never fires,
        /// because the first event already makes the count 1.
        /// </summary>
        private void OnComputerDisabled(ComputerDisabledEvent e)
        {
            ComputersDisabled++;
            if (ComputersDisabled == ComputersRequired)
            {
                OnFinished(this);
            }
        }

        /// <summary>
        /// Every disabled computer pays the rate set in Init, whether or not the goal is met: 3
        /// computers at 10 coins give 30.
        /// </summary>
        public override int CoinsEarned(int subgoalNumber)
        {
            return Mathf.FloorToInt(ComputersDisabled * _coinsPerDisabledComputer);
        }

        public override string GoalText(int subgoalNumber)
        {
            return string.Format("{0}% Computers Disabled", ComputersDisabled);
        }
    }
}
