/*
 * Tracks a level in play: weapon damage, player deaths and enemy deaths are reported to it, and it
 * raises events for level end, multi-kills and combos.
 */
using System;

namespace PocketShooter
{
    public interface ILevelPlayService : IService
    {
        event Action<SMLevelPlayModel> LevelFinished;
        event Action<ShotInfo> MultiKillAchieved;
        event Action<ComboInfo> OnComboEvent;

        SMLevelPlayModel LevelPlayModel { get; }
        int KillsPerComboTier { get; }
        double ComboDeadlineInSecs { get; }

        void EnemyTookWeaponDamage(string enemyID, EquipmentType equipmentType, float damage, float currentHealth);
        void PlayerWasKilledBy(string enemyID);
        void HandleEnemyDeath(EnemyDeathEvent e);
        int NextUniqueBurstID { get; }
    }
}
