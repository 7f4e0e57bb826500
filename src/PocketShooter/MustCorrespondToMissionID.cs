namespace PocketShooter
{

    /// <summary>
    /// Check if mission requirement definition refers to valid mission ID.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public class MustCorrespondToMissionID : System.Attribute, ISelfContainedAttribute
    {
        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            var definition = obj as MissionRequirementDefinition;

            if( definition == null )
            {
                return false;
            }
            return IdHelper.IDExistsIn( definition.id, IdType.Mission );
        }

        public string Description { get { return "Check if mission requirement definition refers to valid mission ID."; } }
        public string ErrorMessage { get { return "refers to invalid mission id"; } }
    }
}
