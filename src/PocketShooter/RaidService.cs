/*
 * Answers raid questions from static definitions: what entering a raid mission costs and whether
 * the player can pay it, which raid and template pool definitions match an ID or pool name, a
 * random pool pick, and which raid mission to suggest for a material. The cost comes either from a
 * medal-system value or from a per-level XP table scaled by the mission's multiplier, chosen by an
 * A/B test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
    public class RaidService : AbstractService, IRaidService
    {
        public RaidService()
        {
        }

        public bool CanAfford(MissionDefinitionBase missionDefinition)
        {
            PSAssert.IsNotNull(missionDefinition, "invalid mission definition param");
            PSAssert.Validate(missionDefinition.IsRaidMission, "non-raid mission definition");

            Currency cost = Costs(missionDefinition);

            return ServiceLocator.Get<IPlayerService>().CanAfford(cost);
        }

        public Currency Costs(MissionDefinitionBase missionDefinition)
        {
            PSAssert.IsNotNull(missionDefinition, "invalid mission definition param");
            PSAssert.Validate(missionDefinition.IsRaidMission, "non-raid mission definition");

			int cost;

			// The medal-system branch charges a flat energy cost, with no use of level or
			// CostMultiplier.
			if (Definitions.ABTests.UseMedalSystem()) {
				cost = Definitions.MedalSystem.GetByMedalSystemEnum(MedalSystemEnum.energy_raid_cost).value;	
				PSAssert.Validate(cost > 0, "invalid raid cost");

				return Currency.Energy (cost);
			} else {
				XPDefinition raidCostXp = Definitions.XPs.GetByID("raid_cost");
				int level = ServiceLocator.Get<IPlayerService>().Player.Level;
				// The product is truncated toward zero: a multiplier of 1.5 and a level value of
				// 11 give 16.5, cast to 16 tokens. A product below 1 becomes 0 and fails the check
				// below.
				cost = (int)( missionDefinition.CostMultiplier * (float)raidCostXp.GetXpForLevel( level ) );

				PSAssert.Validate(cost > 0, "invalid raid cost");
				return Currency.Tokens(cost);
			}
        }

        public List<RaidDefinition> GetRaidDefinitions( MissionDefinitionBase missionDefinition )
        {
            PSAssert.IsNotNull(missionDefinition, "invalid mission definition param");

            string raidId = missionDefinition.ID();

            // One mission ID can match several raid definitions; an empty result fails the assert.
            List<RaidDefinition> raidDefinitionList = Definitions.Raid.Raids.All.FindAll(
                (RaidDefinition raidDef) => { return raidDef.ID() == raidId; } );

            PSAssert.IntGreaterThanZero(raidDefinitionList.Count, "no raid definitions found for raidid: {0}", raidId);

            return raidDefinitionList;
        }

        public List<RaidTemplatePoolDefinition> GetRaidTemplatePoolDefinitions(string poolName)
        {
            List<RaidTemplatePoolDefinition> poolDefinitionList = Definitions.Raid.RaidTemplatePools.All.FindAll(
                (RaidTemplatePoolDefinition def) => { return def.ItemName() == poolName; });
            
            PSAssert.IntGreaterThanZero(poolDefinitionList.Count, "no pool definitions found for poolname: {0}", poolName);

            return poolDefinitionList;
        }

        public RaidTemplatePoolDefinition GetRandomRaidTemplatePoolDefinition(string poolName, RaidTemplatePoolDefinition lastTemplatePoolDefinition = null )
        {
            // Leaves out the last pick so the same pool is not drawn twice in a row; if no other
            // pool has that name, DefaultIfEmpty falls back to the last pick, which is null when
            // none was given.
            return Definitions.Raid.RaidTemplatePools.All.Where((RaidTemplatePoolDefinition pool) => pool.ItemName() == poolName && pool != lastTemplatePoolDefinition ).DefaultIfEmpty(lastTemplatePoolDefinition).Random();
        }

		public Option<MissionDefinition> GetBestRaidForMaterial( string materialID )
		{
			List<string> raidsForMaterial;
			if (!Definitions.MaterialsPerRaid.GetRaidsForMaterial(materialID).TryGetValue(out raidsForMaterial) || raidsForMaterial.IsEmpty ()) {
				return Option.None;
			}

			IEnumerable<SMArea> raidsSMAreas = ServiceLocator.Get<IMissionService>().GetOneRaidMissionPerType();

			// Prefers a raid whose selected mission is listed for the material; otherwise it falls
			// back to the first listed raid ID.
			foreach (SMArea raidSMArea in raidsSMAreas) {
				MissionDefinition md = (MissionDefinition)raidSMArea.SelectedMission.Value;
				if (raidsForMaterial.Contains (md.id)) {
					return md;
				}
			}

			MissionDefinition firstMissionDef = Definitions.Missions.GetByID( raidsForMaterial[ 0 ] );
			if (firstMissionDef == null) {
				PSDebug.LogError( "Couldn't load mission with raid id {0}", raidsForMaterial[ 0 ] );
				return Option.None;
			}
			return firstMissionDef;
		}

    }
}
