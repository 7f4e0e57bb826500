/*
 * Enemy registries resolved by id and level. Enemies and EnemiesModels scan for the first row
 * whose inclusive level_min to level_max range contains the level. The armor, health and weapon
 * registries take GetCloneByID's result for the id and call SetLevel on it. In the last four
 * registries, a level below 1 fails the assertion and is then clamped to 1, and the id "none"
 * always uses level 1.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
	[Serializable]
	public class Enemies : DefinitionsRegistry<EnemyDefinition>
	{
		public EnemyDefinition GetByIDAndLevel(string id, int level)
		{
			// No clamping happens here. Returns null when no row's range contains the level.
			return All.FirstOrDefault(d => d.id == id && d.level_min <= level && d.level_max >= level);
		}
	}

	[Serializable]
	public class EnemiesModels : DefinitionsRegistry<ModelDefinition>
	{
		public ModelDefinition Get(string id, int level)
		{
			PSAssert.Validate(level > 0, "Level cannot be less than 1. Fixing...");
			// For example, level 0 fails the validation and continues as level 1.
			level = Mathf.Max(level, 1);
			foreach (var d in All)
			{
				if (d.id == id && d.level_min <= level && level <= d.level_max)
				{
					return d;
				}
			}
			Debug.LogError("EnemiesModels: could not find model definition for id: " + id + " and level: " + level);
			return null;
		}
	}

	[Serializable]
	public class EnemiesArmors : DefinitionsRegistry<EnemyArmorDefinition>
	{
		public EnemyArmorDefinition Get(string id, int level)
		{
			PSAssert.Validate(level > 0, "Level cannot be less than 1. Fixing...");
			level = Mathf.Max(level, 1);
			// The "none" entry ignores the requested level.
			if (id == "none")
			{
				level = 1;
			}
			var definition = GetCloneByID(id);
			if (definition != null)
			{
				definition.SetLevel(level);
				return definition;
			}
			// GetCloneByID has already logged a warning for the missing id; this adds an error
			// that includes the level.
			Debug.LogError("Enemy health: Could not find data: " + id + " and level: " + level);
			return null;
		}
	}

	[Serializable]
	public class EnemyHealth : DefinitionsRegistry<EnemyHealthDefinition>
	{
		public EnemyHealthDefinition Get(string id, int level)
		{
			PSAssert.Validate(level > 0, "Level cannot be less than 1. Fixing...");
			level = Mathf.Max(level, 1);
			if (id == "none")
			{
				level = 1;
			}
			var definition = GetCloneByID(id);
			if (definition != null)
			{
				definition.SetLevel(level);
				return definition;
			}
			Debug.LogError("Enemy health: Could not find data: " + id + " and level: " + level);
			return null;
		}
	}

	[Serializable]
	public class EnemiesWeapons : DefinitionsRegistry<EnemyWeaponDefinition>
	{
		public EnemyWeaponDefinition Get(string id, int level)
		{
			PSAssert.Validate(level > 0, "Level cannot be less than 1. Fixing...");
			level = Mathf.Max(level, 1);
			if (id == "none")
			{
				level = 1;
			}
			var definition = GetCloneByID(id);
			if (definition != null)
			{
				definition.SetLevel(level);
				return definition;
			}
			Debug.LogError("EnemiesWeapons: Could not find data: " + id + " and level: " + level);
			return null;
		}
	}
}
