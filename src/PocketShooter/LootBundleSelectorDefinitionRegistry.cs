/*
 * Maps an enemy level and a count of won matches to a loot bundle ID, using level-range
 * definitions with per-win bundle lists, and checks that those ranges rise without overlapping.
 */
using System;
using System.Linq;
using System.Text;

namespace PocketShooter
{
	[Serializable]
	public class LootBundleSelectorDefinitionRegistry : DefinitionsRegistry<LootBundleSelectorDefinition>
	{
		public LootBundleSelectorDefinitionRegistry() : base(null)
		{
		}

		/// <summary>
		/// The first definition in enumeration order whose inclusive range holds the level wins,
		/// and wonMatchesCount indexes its chest_bundle list; e.g. level 7 in 5..10 with three
		/// bundles gives chest_bundle[2] for two wins and None for three.
		/// </summary>
		public Option<string> FindLootBundleID(int enemyLevel, int wonMatchesCount)
		{
			LootBundleSelectorDefinition lootBundleSelectorDefinition = (from definition in this.All
				where definition.enemy_min <= enemyLevel && enemyLevel <= definition.enemy_max
				select definition).FirstOrDefault<LootBundleSelectorDefinition>();
			if (lootBundleSelectorDefinition == null)
			{
				return Option.None;
			}
			if (lootBundleSelectorDefinition.chest_bundle == null || wonMatchesCount >= lootBundleSelectorDefinition.chest_bundle.Length)
			{
				return Option.None;
			}
			return lootBundleSelectorDefinition.chest_bundle[wonMatchesCount];
		}

		/// <summary>
		/// Returns one line per problem, so an empty string means no overlaps; each enemy_min must
		/// exceed the previous enemy_max, starting from 0, so order matters.
		/// </summary>
		public string IsValid()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int previousMax = 0;
			foreach (LootBundleSelectorDefinition lootBundleSelectorDefinition in this.All)
			{
				if (lootBundleSelectorDefinition.enemy_min <= previousMax)
				{
					stringBuilder.AppendFormat("overlap in lootBundleSelector {0} enemy_min\n", lootBundleSelectorDefinition.id);
				}
				previousMax = lootBundleSelectorDefinition.enemy_max;
			}
			return stringBuilder.ToString();
		}
	}
}
