namespace PocketShooter
{
    /// <summary>
    /// Sent when an enemy is planned for the level (a spawner set up, or a house spawning), with
    /// where it comes from; kill-all counts it toward the enemies to kill.
    /// </summary>
    public class NewEnemyPlannedEvent : GameEvent
    {
        public readonly Enemy.SourceTypes SourceType;
        public readonly EnemyDefinition EnemyDefinition;

        public NewEnemyPlannedEvent(Enemy.SourceTypes sourceType, EnemyDefinition enemyDefinition)
        {
            SourceType = sourceType;
            EnemyDefinition = enemyDefinition;
        }
    }
}
