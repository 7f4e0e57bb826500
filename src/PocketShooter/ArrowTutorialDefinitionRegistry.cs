/*
 * Merges the loaded arrow-tutorial rows, several of which share an id, into one definition per id.
 * Each merged definition holds an ordered set of stages, and each stage maps to the UI elements
 * that get arrows. CacheOnDictionary groups the rows by id. BuildActiveArrows turns each row into
 * a numbered stage condition. GeneratePath converts the row's path name into a dictionary keyed by
 * UI element name. The merged list then replaces All before base indexing, so
 * FindStageAfterMission returns the merged definition for a mission id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
	[Serializable]
	public class ArrowTutorialDefinitionRegistry : DefinitionsRegistry<ArrowTutorialDefinition>
	{
		/// <summary>
		/// Parallel to _tabs: index 0 is primary, 1 is secondary and 2 is armor, chosen by the
		/// param text in GeneratePath.
		/// </summary>
		private static List<string> _prefixes = new List<string>
		{
			"_primary_",
			"_secondary_",
			"_armor_"
		};

		private static List<string> _tabs = new List<string>
		{
			"PrimaryTab",
			"SecondaryTab",
			"ArmorTab"
		};

		protected override void CacheOnDictionary()
		{
			// GroupBy keeps ids in first-appearance order and keeps rows in file order within each
			// group. Stage numbering depends on that order.
			var allByMission = All.GroupBy(definition => definition.id).ToList();
			var newAll = new List<ArrowTutorialDefinition>(allByMission.Count());
			foreach (var definitionsByMission in allByMission)
			{
				newAll.Add(new ArrowTutorialDefinition(
					definitionsByMission.First().id,
					BuildActiveArrows(definitionsByMission.ToList())
					));
			}
			// All must be swapped before base caching so the dictionary indexes the merged
			// definitions rather than the raw rows.
			All = newAll;
			base.CacheOnDictionary();
		}

		private Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>> BuildActiveArrows(List<ArrowTutorialDefinition> definitions)
		{
			var result = new Dictionary<TutorialStageCondition, Dictionary<string, TutorialArrowInfo>>();
			for (int i = 0; i < definitions.Count; i++)
			{
				// The stage number is the row's 1-based position within its id group. For example,
				// the third row for a mission becomes stage 3.
				var condition = new TutorialStageCondition(definitions[i].condition, definitions[i].param, i + 1);
				result.Add(condition, GeneratePath(definitions[i]));
			}

			return result;
		}

		private Dictionary<string, TutorialArrowInfo> GeneratePath(ArrowTutorialDefinition definition)
		{
			var paths = new Dictionary<string, TutorialArrowInfo>();

			var path = TutorialPath.undefined;
			// Enum.IsDefined matches exact enum names. An unknown path stays undefined, matches no
			// case, and yields an empty dictionary.
			if (Enum.IsDefined(typeof(TutorialPath), definition.path))
			{
				path = EnumUtil.ParseEnum<TutorialPath>(definition.path);
			}

			int installTabIndex, fusionTabIndex;
			// Keys are UI element names. Dictionary.Add throws on a repeated key, so each path
			// lists every element only once.
			switch (path)
			{
				case TutorialPath.veryFirstOne:
					paths.Add("endScreenOK", new TutorialArrowInfo(1));
					paths.Add("mapMenu", new TutorialArrowInfo(2));
					paths.Add("missionMarker", new TutorialArrowInfo(definition.aux, 3));
					paths.Add("missionPlay", new TutorialArrowInfo(4));
					paths.Add("continentMap", new TutorialArrowInfo(5));
					break;
				case TutorialPath.perkInstall:
					// The tab comes from the param. If it contains "armor_" the tab is 2;
					// otherwise "gl_" gives 1; otherwise 0. Armor is tested first. A param "gl_x"
					// produces "equipSecondaryTab", the prefix "_secondary_active_" and
					// "installSecondaryTab".
					installTabIndex = 0;
					if (definition.param.Contains("armor_"))
					{
						installTabIndex = 2;
					}
					else if (definition.param.Contains("gl_"))
					{
						installTabIndex = 1;
					}
					paths.Add("gearMenu", new TutorialArrowInfo(1));
					paths.Add("equip" + _tabs[installTabIndex], new TutorialArrowInfo(2));
					paths.Add("managePerksButton", new TutorialArrowInfo(_prefixes[installTabIndex] + "active_", 3));
					paths.Add("install" + _tabs[installTabIndex], new TutorialArrowInfo(4));
					paths.Add("installPerkSlots", new TutorialArrowInfo(definition.param, 5));
					break;
				case TutorialPath.perkFusion:
					// Uses the same param-to-tab rule as perkInstall.
					fusionTabIndex = 0;
					if (definition.param.Contains("armor_"))
					{
						fusionTabIndex = 2;
					}
					else if (definition.param.Contains("gl_"))
					{
						fusionTabIndex = 1;
					}

					paths.Add("gearMenu", new TutorialArrowInfo(1));
					paths.Add("equip" + _tabs[fusionTabIndex], new TutorialArrowInfo(2));
					paths.Add("managePerkSlots", new TutorialArrowInfo(definition.param, 3));
					paths.Add("install" + _tabs[fusionTabIndex], new TutorialArrowInfo(4));
					paths.Add("installPerkSlots", new TutorialArrowInfo(definition.param, 5));
					paths.Add("bigPerkUpgradeButton", new TutorialArrowInfo(definition.param, 6));
					paths.Add("fusionFeed", new TutorialArrowInfo(definition.param, 7));
					break;
				case TutorialPath.nextMission:
					paths.Add("installBackButton", new TutorialArrowInfo(1));
					paths.Add("mapMenu", new TutorialArrowInfo(2));
					paths.Add("missionMarker", new TutorialArrowInfo(definition.aux, 3));
					paths.Add("missionPlay", new TutorialArrowInfo(4));
					paths.Add("continentMap", new TutorialArrowInfo(5));
					break;
				case TutorialPath.craftAndClaim:
					paths.Add("craftingMenu", new TutorialArrowInfo(2));
					paths.Add("craftingSlot", new TutorialArrowInfo(definition.param, 3));
					paths.Add("installBackButton", new TutorialArrowInfo(1));
					break;
				case TutorialPath.map:
					paths.Add("fusionBackButton", new TutorialArrowInfo(1));
					paths.Add("installBackButton", new TutorialArrowInfo(2));
					paths.Add("mapMenu", new TutorialArrowInfo(3));
					paths.Add("continentMap", new TutorialArrowInfo(4));
					break;
			}

			return paths;
		}

		public ArrowTutorialDefinition FindStageAfterMission(string missionID)
		{
			ArrowTutorialDefinition definition;
			// When no stage exists for the mission id, TryGetValue leaves the result null.
			AllDictionary.TryGetValue(missionID, out definition);
			return definition;
		}
	}
}
