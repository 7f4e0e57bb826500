/*
 * Checks that a mission or raid template pool definition names lightmap resources that exist,
 * requiring both a Texture2D LightmapFar-0 and a LightProbes asset under
 * Lightmaps/level/lightmap/. Test definitions pass without checking, definitions with no level or
 * lightmap pass, and objects of any other type fail.
 */
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Checking if mission or raid template pool definition references proper lightmap and LightProbe that actually exist
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustHaveLightmap : System.Attribute, ISelfContainedAttribute
    {

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            string level = string.Empty;
            string lightmap = string.Empty;
            MissionDefinitionBase missionDefinition = obj as MissionDefinitionBase;
            if( missionDefinition != null )
            {
                level = missionDefinition.level;
                lightmap = missionDefinition.Lightmap;
                if( missionDefinition.IsTest )
                {
                    return true;
                }
            }

            // This cast runs even after the mission cast succeeded, so an object matching both
            // would have its level and lightmap taken from the raid template.
            RaidTemplatePoolDefinition raidTemplateDefinition = obj as RaidTemplatePoolDefinition;
            if( raidTemplateDefinition != null )
            {
                level = raidTemplateDefinition.Level;
                lightmap = raidTemplateDefinition.Lightmap;
                if( raidTemplateDefinition.IsTest )
                {
                    return true;
                }
            }

            if( missionDefinition == null && raidTemplateDefinition == null )
            {
                return false;
            }

            // A definition that names no level or no lightmap is treated as needing none and
            // passes.
            if( string.IsNullOrEmpty( level ) || string.IsNullOrEmpty( lightmap ) )
            {
                return true;
            }

            // Example: level desert and lightmap noon give Lightmaps/desert/noon/, and both
            // Lightmaps/desert/noon/LightmapFar-0 and Lightmaps/desert/noon/LightProbes must
            // exist.
            string path = "Lightmaps/" + level + "/" + lightmap + "/";

            bool valid = ValidatorUtility.DoesResourceExist<Texture2D>( path + "LightmapFar-0" );
            valid &= ValidatorUtility.DoesResourceExist<LightProbes>( path + "LightProbes" );
            return valid;
        }

        /// <summary>
        /// Description for logging purposes.
        /// </summary>
        public string Description { get { return "Testing if any lightmap and lightprobe exists."; } }
        /// <summary>
        /// Error message for logging purposes.
        /// </summary>
        public string ErrorMessage { get { return "refers to an unknown lightmap or lightprobe "; } }
    }
}
