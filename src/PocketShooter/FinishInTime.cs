/*
 * Countdown objective driven from outside. Each TickTime call receives the total seconds passed,
 * updates the remaining time, broadcasts it as a tick event, raises an almost-over event at the
 * alert mark, and reports a timeout once through OnTimeIsUp. Init must set the limit before
 * ticking starts.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    public class FinishInTimeTimeTick : GameEvent
    {
        public readonly int SecondsLeft;

        public FinishInTimeTimeTick(int secondsLeft)
        {
            SecondsLeft = secondsLeft;
        }
    }

    public class MissionTimeAlmostOverEvent : GameEvent
    {
    }

    [Serializable]
    public class FinishInTime : AbstractObjectiveCondition
    {
        public const int TIME_TO_ALERT_ALMOST_OVER = 10;

        private bool _timerMission;

        private bool _finished;

        [SerializeField]
        private int _secondsToFinish;

        [SerializeField]
        private int _secondsLeft;

        public System.Action<AbstractObjectiveCondition> OnTimeIsUp = delegate { };

        public int SecondsToFinish { get { return _secondsToFinish; } }
        public int SecondsLeft { get { return _secondsLeft; } }

        public override ObjectiveFailure ObjectiveFailure { get { return ObjectiveFailure.FinishInTime; } }

        public void Init(int secondsToFinish, bool timerMission)
        {
            _secondsToFinish = secondsToFinish;
            _timerMission = timerMission;
            _finished = false;
        }

        /// <summary>
        /// With a 60-second limit, 50 seconds passed leaves 10 and dispatches the alert; from 60
        /// seconds onward the remaining time is clamped at 0.
        /// </summary>
        public void TickTime(int secondsPassed)
        {
            _secondsLeft = Mathf.Max(_secondsToFinish - secondsPassed, 0);

            EventMessenger.Dispatch(new FinishInTimeTimeTick(SecondsLeft));

            if (_secondsLeft == TIME_TO_ALERT_ALMOST_OVER)
            {
                EventMessenger.Dispatch(new MissionTimeAlmostOverEvent());
            }

            // A timeout needs strictly more seconds than the limit, so a 60-second limit fails at
            // 61. _finished keeps OnTimeIsUp to a single call.
            if (secondsPassed > _secondsToFinish)
            {
                if (!_finished)
                {
                    OnTimeIsUp(this);
                }
                _finished = true;
            }
        }

        public override int NumberOfBonusCoinsAndPointsLines()
        {
            return _timerMission ? 1 : 0;
        }

        public override string GoalText(int subgoalNumber)
        {
            return string.Format("{0} Seconds Left",  SecondsLeft);
        }
    }
}
