/*
 * Editor-only field attribute that checks a mission requirement definition's red, orange and
 * yellow recommendation scores are in non-decreasing order for the primary weapon, secondary
 * weapon and armor. When a check fails, it records which of these categories failed in a message
 * that ErrorMessage returns.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace PocketShooter
{
    [AttributeUsage(AttributeTargets.Field)]
    [Conditional("UNITY_EDITOR")]
    public class MustHaveOrderedValues : Attribute, ISelfContainedAttribute
    {
        /// <summary>
        /// Written only when the order check fails, so it stays null until a definition with
        /// out-of-order values has been tested.
        /// </summary>
        private string _errorMessage = null;

        public MustHaveOrderedValues()
        {
        }

        public bool IsValid(object obj)
        {
            MissionRequirementDefinition definition = obj as MissionRequirementDefinition;
            if (definition == null)
            {
                return false;
            }
            // Each category needs red at most orange and orange at most yellow, with equal values
            // allowed. For example, red 10, orange 20, yellow 15 fails on the second comparison.
            bool primaryValid = (definition.primary_score_red <= definition.primary_score_orange) &&
                                 (definition.primary_score_orange <= definition.primary_score_yellow);
            bool secondaryValid = (definition.secondary_score_red <= definition.secondary_score_orange) &&
                                  (definition.secondary_score_orange <= definition.secondary_score_yellow);
            bool armorValid = (definition.armor_score_red <= definition.armor_score_orange) &&
                              (definition.armor_score_orange <= definition.armor_score_yellow);

            if (!primaryValid || !secondaryValid || !armorValid)
            {
                // Every failing category is listed. If primary and armor both fail, the message
                // reads "recommendation values out of order for: primary weapon; armor".
                StringBuilder builder = new StringBuilder();
                builder.Append("recommendation values out of order for: ");
                if (!primaryValid) {
                    builder.Append("primary weapon; ");
                }
                if (!secondaryValid) {
                    builder.Append("secondary weapon; ");
                }
                if (!armorValid) {
                    builder.Append("armor");
                }
                _errorMessage = builder.ToString();
                return false;
            }

            return true;
        }

        public string Description
        {
            get
            {
                return "Check if mission requirement definition has ordered values.";
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
        }

    }
} // End Namespace
