/*
 * Armor stats: damage reduction, overall or per DamageType, shield capacity, recharge rate and
 * reboot time, plus a model name and level.
 */
using System;

namespace PocketShooter
{
    public interface IArmorDefinition : ICloneable, IDefinition
    {
        int Level { get; }

        ArmorType ArmorType { get; }

        float Reduction();

        float Reduction(DamageType damageType);

        string Model();

        bool ShieldExists();

        bool ShieldRechargable();

        float ShieldMax();

        float ShieldRechargeRate();

        float ShieldRebootTime();
    }
}
