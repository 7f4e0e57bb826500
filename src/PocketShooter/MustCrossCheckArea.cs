namespace PocketShooter
{

    /// <summary>
    /// Checking if mission references a valid area ID.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustCrossCheckArea : System.Attribute, ISelfContainedAttribute
    {
        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            MissionDefinition def = obj as MissionDefinition;
            if( def == null )
            {
                var materialsDefinition = obj as MaterialsPerRaidDefinition;
                if( materialsDefinition == null )
                {
                    return false;
                }
                return IdHelper.IDExistsIn( materialsDefinition.areaid, IdType.Area );
            }

            return IdHelper.IDExistsIn( def.continent + "_" + def.area, IdType.Area );
        }

        /// <summary>
        /// Description for logging purposses.
        /// </summary>
        public string Description { get { return "Testing if mission references valid area."; } }
        /// <summary>
        /// Error message for logging purposes.
        /// </summary>
        public string ErrorMessage { get { return "references invalid area "; } }
    }
}
