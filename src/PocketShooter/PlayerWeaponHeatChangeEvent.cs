/*
 * Carries a weapon's current and maximum heat, so listeners can show how close it is to the limit.
 */
using UnityEngine;

namespace PocketShooter
{
    public class PlayerWeaponHeatChangeEvent : GameEvent
    {
        public float CurrentHeat;
        public float MaxHeat;

        public PlayerWeaponHeatChangeEvent(float currentHeat, float maxHeat)
        {
            MaxHeat = maxHeat;
            CurrentHeat = currentHeat;
        }
    }
}
