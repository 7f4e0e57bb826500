/*
 * Holds AI schedules and profiles. Load appends whatever the file yields, so repeated loads
 * accumulate until Clear swaps in empty collections.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PocketShooter
{
	[System.Serializable]
	public class AIDefinition : IDefinitionsRegistry
	{
		public Schedules Schedules { get; private set; }

		public Profiles Profiles { get; private set; }

		public AIDefinition()
		{
			Profiles = new Profiles();
			Schedules = new Schedules();
		}

		public void Load(string path)
		{
			// The parser yields a pair of schedules then profiles; the cast throws if it yields
			// anything else.
			var definitions = (Tuple<List<ScheduleDefinition>, List<ProfileDefinition>>)DefinitionLoader.FromFile<AIDefinitionParser>(path);
			definitions.Item1.ForEach(s => Schedules.Add(s));
			definitions.Item2.ForEach(p => Profiles.Add(p));
		}

		public void Clear()
		{
			Profiles = new Profiles();
			Schedules = new Schedules();
		}
	}
}
