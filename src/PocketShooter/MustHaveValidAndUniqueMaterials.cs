/*
 * Editor-only field attribute that checks a per-raid materials definition. Each non-empty entry
 * must be a known item material id, and each valid id may appear only once. It scans every entry
 * and reports all unknown and duplicate ids in one message rather than stopping at the first
 * problem.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace PocketShooter
{
    [AttributeUsage(AttributeTargets.Field)]
    [Conditional("UNITY_EDITOR")]
    public class MustHaveValidAndUniqueMaterials : Attribute, ISelfContainedAttribute
    {
        private string _errorMessage = null;

        public MustHaveValidAndUniqueMaterials()
        {
        }

        public bool IsValid(object obj)
        {
            MaterialsPerRaidDefinition definition = obj as MaterialsPerRaidDefinition;
            if( definition == null )
            {
                _errorMessage = "is not a valid definition.";
                return false;
            }

            string[] materials = definition.Material;
            StringBuilder builder = new StringBuilder();
            builder.Append("refers to invalid material(s): ");
            bool valid = true;

            HashSet<string> uniqueChecker = new HashSet<string>();

            // A missing materials array passes with no error message.
            if (materials == null)
            {
                return true;
            }
            for (int index = 0; index < materials.Length; ++index)
            {
                // Null or empty slots are ignored and never count as invalid or duplicate.
                if (string.IsNullOrEmpty(materials[index]))
                {
                    continue;
                }
                // Unknown ids are reported without being recorded, so duplicates are only detected
                // among ids that exist.
                if (!IdHelper.IDExistsIn(materials[index], IdType.ItemMaterial))
                {
                    valid = false;
                    builder.Append(materials[index] + " ");

                } 
                else 
                {
                    PSDebug.Log(materials[index]);
                    // For example, entries "a", "x", "a" with x unknown produce "refers to invalid
                    // material(s): x a(duplicate) ".
                    if (uniqueChecker.Contains(materials[index]))
                    {
                        valid = false;
                        builder.Append(materials[index] + "(duplicate) ");
                    }
                    else
                    {
                        uniqueChecker.Add(materials[index]);
                    }
                }
            }
            // The message is set only on failure, so a passing call leaves any earlier text
            // unchanged.
            if (!valid)
            {
                _errorMessage = builder.ToString();
            }
            return valid;
        }

        public string Description
        {
            get
            {
                return "Testing if string[] contains valid materials.";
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
