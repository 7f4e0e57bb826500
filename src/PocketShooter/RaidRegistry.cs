using System;

namespace PocketShooter
{
    /// <summary>
    /// The raid tables: the levels of each raid and the template pools they are played in.
    /// </summary>
    [Serializable]
    public class RaidRegistry
    {
        public readonly DefinitionsRegistry<RaidDefinition> Raids = new DefinitionsRegistry<RaidDefinition>();
        public readonly DefinitionsRegistry<RaidTemplatePoolDefinition> RaidTemplatePools = new DefinitionsRegistry<RaidTemplatePoolDefinition>();
    }
}
