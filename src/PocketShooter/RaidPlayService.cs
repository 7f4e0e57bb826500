using System.Linq;
using UnityEngine;

/// <summary>
/// Service used for running a raid series (level after level).
/// </summary>

namespace PocketShooter
{
	public class RaidPlayService : AbstractService, IRaidPlayService
	{
		/// <summary>
		/// Null until StartRaid is called; AdvanceRaidLevel needs it set.
		/// </summary>
		public SMRaidPlayModel RaidPlayModel {
			get;
			private set;
		}

		public RaidPlayService()
		{
		}

		// Starts a raid with the given raid mission. This will create a SMRaidPlayModel
		// populated with the raid ids found from the raid mission.
		public MissionDefinitionBase StartRaid(MissionDefinitionBase missionDefinition)
		{
			PSAssert.Validate(missionDefinition.IsRaidMission, "attempting to use non-raid mission definition");
			
			// Works on a clone so advancing raid levels does not change the shared mission
			// definition.
			RaidPlayModel = new SMRaidPlayModel((MissionDefinitionBase)missionDefinition.Clone());

			return RaidPlayModel.MissionDefinition;
		}

		// Advances to the next raid in the series. If there are no more raids the
		// raid series is considered complete.
		public MissionDefinitionBase AdvanceRaidLevel()
		{
			return RaidPlayModel.AdvanceRaidLevel ();
		}
	}
}
