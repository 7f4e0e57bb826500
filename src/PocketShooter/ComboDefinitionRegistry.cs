/*
 * Keeps combo definitions sorted by id and maps a kill streak to a combo through the
 * KillsPerComboTier setting.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	public class ComboDefinitionComparer : IComparer<ComboDefinition>
	{
		public int Compare(ComboDefinition a, ComboDefinition b)
		{
			return string.Compare(a.id, b.id);
		}
	}

	[Serializable]
	public class ComboDefinitionRegistry : DefinitionsRegistry<ComboDefinition>
	{
		protected override void CacheOnDictionary()
		{
			All.Sort(new ComboDefinitionComparer());
			base.CacheOnDictionary();
		}

		public Option<ComboDefinition> ComboForTier(int tier)
		{
			// Tiers start at 1. Tier 0, a negative tier, or an empty registry gives None.
			if (tier < 1 || All.Count == 0)
			{
				return Option.None;
			}
			var maxComboIndex = All.Count - 1;
			// With 4 combos, tier 2 gives All[1], while tiers 4 and 5 both give All[3].
			if (tier > maxComboIndex)
			{
				return All[maxComboIndex];
			}

			return All[tier - 1];
		}

		public Option<ComboDefinition> ComboForKill(int killStreak)
		{
			var kpct = ServiceLocator.Get<ILevelPlayService>().KillsPerComboTier;
			PSAssert.Validate(kpct > 0, "div 0");

			// Integer division. A streak of 7 with 3 kills per tier gives tier 2. Streaks below 3
			// give tier 0, which returns None.
			return ComboForTier(killStreak / kpct);
		}
	}
}
