/*
 * Holds the ordered list of area definitions and looks them up by continent and area name, by
 * AreaID through a lazily built dictionary, or by list position. GetStoryMissionsUpTo and
 * GetNextAreaOf use AreaID.Index directly as an index into All, so they assume that Index equals
 * the area's place in the list. GetPreviousAreaOf uses IndexOf instead. The _areaLookup and
 * _lastAvailableArea caches are built on first use, and nothing here rebuilds them afterwards.
 * ConnectToContinent links a continent and its areas in both directions.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	[Serializable]
	public class Areas : DefinitionsRegistry<AreaDefinition>
	{
		private Dictionary<AreaID, AreaDefinition> _areaLookup;

		public AreaDefinition Get(string continent, string area)
		{
			return All.Find(d => d.continent == continent
					&& d.area == area);
		}

		private Dictionary<AreaID, AreaDefinition> AreaLookup
		{
			get
			{
				// Built once from All. The indexer assignment means a later definition with the
				// same AreaID replaces an earlier one.
				if (_areaLookup == null)
				{
					var result = new Dictionary<AreaID, AreaDefinition>();
					foreach (var d in All)
						result[d.AreaID] = d;
						
					_areaLookup = result;
				}
				
				return _areaLookup;
			} 
		}

		public AreaDefinition GetByID(AreaID areaID)
		{
			// The dictionary indexer throws KeyNotFoundException for an unknown id instead of
			// returning null.
			return AreaLookup[areaID];
		}

		public List<MissionDefinition> GetStoryMissionsUpTo(AreaID areaID)
		{
			var result = new List<MissionDefinition>();

			// The bound is inclusive. For Index 2, the story missions of All[0], All[1] and All[2]
			// are joined in list order.
			for (int i = 0; i <= areaID.Index; i++)
			{
				result.AddRange(All[i].StoryMissions);
			}

			return result;
		}

		private AreaDefinition _lastAvailableArea;
		public AreaDefinition LastAvailable()
		{
			// Only a non-null result is cached. If no area is available, the scan and the error
			// log repeat on every call.
			return _lastAvailableArea ?? (_lastAvailableArea = GetLastAvailable());
		}

		private AreaDefinition GetLastAvailable()
		{
			// Scans backwards so that the highest-indexed available area is returned.
			for (var i = All.Count - 1; i >= 0; i--)
			{
				if (All[i].available)
				{
					return All[i];
				}
			}

			PSDebug.LogError("No available area was found, this is seriously wrong.");
			return null;
		}

		public AreaDefinition GetFirstArea()
		{
			return All[0];
		}

		public int NumberOfAreas()
		{
			return All.Count;
		}

		public AreaDefinition GetPreviousAreaOf(AreaDefinition areaDefinition)
		{
			var index = All.IndexOf(areaDefinition);
			// Both -1 (not in the list) and 0 (the first area) give null.
			if (index <= 0)
			{
				return null;
			}

			return All[index - 1];
		}

		public AreaDefinition GetNextAreaOf(AreaDefinition areaDefinition)
		{
			// Uses the area's own Index rather than IndexOf. For Index 4 in a list of 5 areas,
			// this returns null.
			var index = areaDefinition.AreaID.Index + 1;
			if (index >= All.Count)
			{
				return null;
			}

			return All[index];
		}

		public void ConnectToContinent(ContinentDefinition continentDefinition)
		{
			// Every area whose continent matches gets the back reference, and the continent
			// receives that same filtered list.
			var areas = All.FindAll(a => a.continent == continentDefinition.Continent);
			foreach (var area in areas)
			{
				area.ContinentDefinition = continentDefinition;
			}
			continentDefinition.Areas = areas;
		}
	}
}
