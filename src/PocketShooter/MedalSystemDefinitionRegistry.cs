/*
 * Looks up medal system definitions by enum value, converting the enum to its string ID through
 * EnumCache.
 */
using System;

namespace PocketShooter
{
	[Serializable]
	public class MedalSystemDefinitionRegistry : DefinitionsRegistry<MedalSystemDefinition>
	{
		public MedalSystemDefinitionRegistry() : base(null)
		{
		}

		public MedalSystemDefinition GetByMedalSystemEnum(MedalSystemEnum medalSystemEnum)
		{
			return Definitions.MedalSystem.GetByID(EnumCache<MedalSystemEnum>.ToString(medalSystemEnum));
		}
	}
}
