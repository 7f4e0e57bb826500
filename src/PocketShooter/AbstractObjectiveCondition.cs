/*
 * Base component for mission objective checkers. Its virtual members default to no failure type,
 * zero bonus lines, zero coins, zero points and empty text, so a subclass overrides only what it
 * reports. StopChecking halts the component's coroutines and disables it, and StartChecking only
 * enables it again.
 */
using System;
using UnityEngine;


namespace PocketShooter
{
    [Serializable]
    public abstract class AbstractObjectiveCondition : MonoBehaviour
    {
        public virtual ObjectiveFailure ObjectiveFailure { get { return ObjectiveFailure.None; } }

        public virtual int NumberOfBonusCoinsAndPointsLines()
        {
            return 0;
        }

        public virtual int CoinsEarned(int subgoalNumber)
        {
            return 0;
        }

        public virtual int PointsEarned(int subgoalNumber)
        {
            return 0;
        }

        public virtual string GoalText(int subgoalNumber)
        {
            return string.Empty;
        }

        public void StopChecking()
        {
            StopAllCoroutines();
            enabled = false;
        }

        public void StartChecking()
        {
            enabled = true;
        }

    }
}
