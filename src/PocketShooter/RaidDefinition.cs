using System;

namespace PocketShooter
{
    /// <summary>
    /// One level of a raid series. The id is the raid mission's id, shared by every level of the
    /// series, so a raid has several rows (see RaidService.GetRaidDefinitions). A level plays a
    /// template of its pool, with the enemy of each encounter at the enemy level.
    /// </summary>
    [Serializable]
    public class RaidDefinition : Definition
    {
        protected string template_pool;
        protected int enemy_level;
        protected string[] encounter;

        public RaidDefinition() { }

        public string TemplatePool { get { return template_pool; } }

        public int EnemyLevel { get { return enemy_level; } }

        public string[] Encounters { get { return encounter; } }
    }
}
