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
        protected string lightmap;

        public RaidTemplatePoolDefinition() { }

        public string Level { get { return level; } }

        public string Lightmap { get { return lightmap; } }

        public override bool IsTest
        {
            get { return id.StartsWith("_test_"); }
        }
    }
}
