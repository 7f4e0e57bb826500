/*
 * A game event that carries two values when a heating cooldown starts: the seconds to cooldown and
 * the ratio of elapsed to total time.
 */
using UnityEngine;

namespace PocketShooter
{
    public class HeatingCooldownStartEvent : GameEvent
    {
        public float SecondsToCooldown;
        public float ElapsedToTotalRatio;

        public HeatingCooldownStartEvent(float secondsToCooldown, float elapsedToTotalRatio)
        {
            SecondsToCooldown = secondsToCooldown;
            ElapsedToTotalRatio = elapsedToTotalRatio;
        }
    }
}
