namespace PocketShooter
{
    /// <summary>
    /// Sent when an enemy dies: which enemy, its definition and armor, who killed it, the XP it
    /// gives and the shot that killed it.
    /// </summary>
    public class EnemyDeathEvent : GameEvent
    {
        public readonly string EnemyID;
        public readonly EnemyDefinition EnemyDefinition;
        public readonly EnemyArmorDefinition ArmorDefinition;
        public readonly DamageSource.DamageSourceType SourceType;
        public readonly int Xp;
        public readonly ShotInfo KillInfo;

        public EnemyDeathEvent(string enemyID,
                               EnemyDefinition enemyDefinition,
                               EnemyArmorDefinition armorDefinition,
                               DamageSource.DamageSourceType sourceType,
                               int xp,
                               ShotInfo killInfo)
        {
            EnemyID = enemyID;
            EnemyDefinition = enemyDefinition;
            ArmorDefinition = armorDefinition;
            SourceType = sourceType;
            Xp = xp;
            KillInfo = killInfo;
        }
    }
}
