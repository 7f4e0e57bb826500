/*
 * Kinds of health and shield change plus Init, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

namespace PocketShooter
{
    public enum HealthDataChange
    {
        HealthDamaged,
        HealthHealed,
        ShieldDamaged,
        ShieldRecharge,
        Init
    }
}
