/*
 * Indexes features by the FeatureID enum instead of by string. The new AllDictionary hides the
 * base one, and the override does not call base, so the base string dictionary stays empty. For
 * that reason GetByID is overridden to scan All.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	[Serializable]
	public class FeatureDefinitionRegistry : DefinitionsRegistry<FeatureDefinition>
	{
		private Dictionary<FeatureID, FeatureDefinition> _allDictionary = new Dictionary<FeatureID, FeatureDefinition>();
		public new Dictionary<FeatureID, FeatureDefinition> AllDictionary { get { return _allDictionary; } }

		protected override void CacheOnDictionary()
		{
			foreach (var definition in All)
			{
				if (definition.ID() != null)
				{
					// Ids are parsed into FeatureID, and ids that parse to undefined are skipped.
					var id = EnumUtil.ParseEnum<FeatureID>(definition.ID());

					if (id != FeatureID.undefined && !AllDictionary.ContainsKey(id))
					{
						AllDictionary.Add(id, definition);
					}
				}
			}
		}

		public bool IsEnabled(FeatureID feature)
		{
			FeatureDefinition featureDefinition;
			// Only a feature that is present and marked disabled returns false. Unknown or
			// unlisted features count as enabled.
			if (!AllDictionary.TryGetValue(feature, out featureDefinition) || !featureDefinition.disabled)
			{
				return true;
			}
			return false;
		}

		public override FeatureDefinition GetByID(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				PSDebug.LogError("Attempting to look up an empty id. FeatureDefinition[{0}]", id);
				return null;
			}
			// A linear search over All, since the string dictionary is never filled here.
			return All.Find(d => d.id == id);
		}
	}
}
