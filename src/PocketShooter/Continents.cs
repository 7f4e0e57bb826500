/*
 * Ordered continent registry with lookup by continent name and neighbours found by list position.
 */
using System;

namespace PocketShooter
{
	[Serializable]
	public class Continents : DefinitionsRegistry<ContinentDefinition>
	{
		public ContinentDefinition Get(string continent)
		{
			return All.Find(d => d.Continent == continent);
		}

		public ContinentDefinition GetPreviousContinentOf(ContinentDefinition continentDefinition)
		{
			var index = All.IndexOf(continentDefinition);
			// Both -1 (not found) and 0 (the first continent) give null.
			if (index <= 0)
			{
				return null;
			}

			return All[index - 1];
		}

		public ContinentDefinition GetNextContinentOf(ContinentDefinition continentDefinition)
		{
			var index = All.IndexOf(continentDefinition);
			// The last continent has no next one, so it gives null.
			if (index >= All.Count - 1)
			{
				return null;
			}

			return All[index + 1];
		}

		public ContinentDefinition GetFirstContinent()
		{
			return All[0];
		}
	}
}
