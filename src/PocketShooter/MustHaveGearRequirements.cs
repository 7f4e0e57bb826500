namespace PocketShooter
{

    /// <summary>
    /// Checking if <see cref="MissionDefinition"/> has their gear requirements set with the same ID.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustHaveGearRequirements : System.Attribute, ISelfContainedAttribute
    {

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            MissionDefinitionBase def = obj as MissionDefinitionBase;
            if( def == null )
            {
                return false;
            }

            // Bureau and tournament missions need no requirement. All others need a
            // MissionRequirement with the same id.
            return def.IsBureauMission || def.IsTournamentMission || IdHelper.IDExistsIn( def.id, IdType.MissionRequirement );
        }

        /// <summary>
        /// Description for logging purposes.
        /// </summary>
        public string Description { get { return "Check if raid or story mission has gear requirements set up."; } }
        /// <summary>
        /// Error message for logging purposes.
        /// </summary>
        public string ErrorMessage { get { return "has no gear requirements defined."; } }
    }
}
