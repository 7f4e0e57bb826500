using System;

namespace PocketShooter
{
    /// <summary>
    /// One level scene a raid can be played in. The name column is the pool's name, shared by
    /// every template of the pool (see RaidService.GetRaidTemplatePoolDefinitions).
    /// </summary>
    [Serializable]
    public class RaidTemplatePoolDefinition : Definition
    {
        [MustExistScene]
        protected string level;

        public RaidTemplatePoolDefinition() { }

        public string Level { get { return level; } }
    }
}
