namespace PocketShooter
{
    /// <summary>
    /// Sent when an enemy dies: which enemy, its definition and armor, where it came from (a
    /// spawner or a house), the XP it gives and the shot that killed it.
    /// </summary>
    public class EnemyDeathEvent : GameEvent
    {
        public readonly string EnemyID;
        public readonly EnemyDefinition EnemyDefinition;
        public readonly EnemyArmorDefinition ArmorDefinition;
        public readonly Enemy.SourceTypes SourceType;
        public readonly int Xp;
        public readonly ShotInfo KillInfo;

        public EnemyDeathEvent(string enemyID,
                               EnemyDefinition enemyDefinition,
                               EnemyArmorDefinition armorDefinition,
                               Enemy.SourceTypes sourceType,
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
