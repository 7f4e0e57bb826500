/*
 * A registry of mission definitions that can also be looked up by a MissionID's text.
 */
using System;

namespace PocketShooter
{
	[Serializable]
	public class Missions : DefinitionsRegistry<MissionDefinition>
	{
		public MissionDefinition GetByID(MissionID missionID)
		{
			return GetByID(missionID.ToString());
		}
	}
}
