/*
 * Raid costs and affordability per mission, raid and template pool lookups, and the best raid for
 * a material.
 */
using System.Collections.Generic;

namespace PocketShooter
{
    public interface IRaidService : IService
    {
        bool CanAfford(MissionDefinitionBase missionDefinition);

        Currency Costs(MissionDefinitionBase missionDefinition);

        List<RaidDefinition> GetRaidDefinitions(MissionDefinitionBase missionDefinition);

        List<RaidTemplatePoolDefinition> GetRaidTemplatePoolDefinitions(string poolName);

        /// <summary>
        /// Takes the previously chosen pool definition, defaulting to null when there is none.
        /// </summary>
        RaidTemplatePoolDefinition GetRandomRaidTemplatePoolDefinition(string poolName, RaidTemplatePoolDefinition lastTemplatePoolDefinition = null);

        Option<MissionDefinition> GetBestRaidForMaterial(string materialID);
    }
}
