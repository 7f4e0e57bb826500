using System;
using System.Collections.Generic;
using System.Reflection;

namespace PocketShooter
{
    /// <summary>
    /// A definition of something the player can own: armor, boosters, currencies, blueprints,
    /// perks, weapons and materials.
    /// </summary>
    [Serializable]
    public class ItemDefinition : Definition
    {
        /// <summary>
        /// Adds each value to the stat column named by its modifier (see GearModifier). It changes
        /// this definition, so callers apply it to a clone; modifiers without such a column are
        /// skipped.
        /// </summary>
        protected void AddModifiers(Dictionary<GearModifier, float> modDictionary)
        {
            foreach (var modifier in modDictionary)
            {
                var field = GetType().GetField(modifier.Key.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null)
                {
                    continue;
                }
                if (field.FieldType == typeof(float))
                {
                    field.SetValue(this, (float)field.GetValue(this) + modifier.Value);
                }
                else if (field.FieldType == typeof(int))
                {
                    field.SetValue(this, (int)field.GetValue(this) + (int)modifier.Value);
                }
            }
        }
    }
}
