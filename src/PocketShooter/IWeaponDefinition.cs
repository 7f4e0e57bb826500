/*
 * Weapon stat contract covering damage and its drop-off, clip and burst structure, critical hits,
 * heating and cooling, spray, projectiles, effects and prefabs. DamageType pairs with
 * IArmorDefinition.Reduction(DamageType), and many properties share names with GearModifier keys.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
    public interface IWeaponDefinition : ICloneable, IDefinition
    {
        int Level { get; }

        float Damage { get; }

        float NearDamagePercent { get; } // percent of damage that is applied on near range

        float FarDropPercentage { get; }

        float DropOffStart { get; } // Distance after which the damage drop is applied

        float DropOffEnd { get; }

        int BulletsPerShot { get; }

        int ShotsPerBurst { get; } // Number of shots per burst

        int BurstsPerClip { get; } // Number of bursts per clip (reload)

        int BulletsPerClip { get; } // Number of bullets per clip (reload)

        int InitialBullets { get; }

        float CriticalDamageMax { get; }

        float CriticalDamageMin { get; }

        float CriticalChance { get; }

        float ShotIntervalSeconds { get; }

        float ReloadTimeSeconds { get; }

        float Range { get; }

        float BulletHeat { get; }

        float BulletHeatMin { get; }

        float HeatMax { get; }

        float CoolRate { get; }

        float CoolRateMin { get; }

        bool UseProgressiveCoolRate { get; }

        float UnheatSeconds { get; }

        float AOERange { get; }

        float Speed { get; }

        bool HasUnlimitedBullets { get; }

        bool IsPlayerWeapon { get; }

        bool UseHeatingMechanic { get; }

        string Aim { get; }

        int BulletCollisionDetectionType { get; }

        float SprayMaxVert { get; }

        float SprayMinHor { get; }

        float SprayMaxHor { get; }

        string SoundFX { get; }

        float SoundVolume {
            get; }

        string VFXHitBuilding { get; }

        string VFXAttack { get; }

        string VFXAttackCritical { get; }

        DamageType DamageType { get; }

        float DamageGeneral { get; }

        /// <summary>
        /// Keyed by ArmorType, the same type IArmorDefinition.ArmorType returns.
        /// </summary>
        Dictionary<ArmorType, float> DamageToArmorType { get; }

        /// <summary>
        /// Summary values are ints, unlike the float stat properties above.
        /// </summary>
        int AttackValue();

        int DPS();

        int N_BaseDamage();

        int N_Critical();

        int N_Overheat();

        /// <summary>
        /// ResourcePaths holds Weaponry folders for weapons, bullets and flashes, parallel to these
        /// three prefab names.
        /// </summary>
        string WeaponPrefab { get; }

        string BulletPrefab { get; }

        string FlashPrefab { get; }

        bool Penetrate { get; }
    }
}
