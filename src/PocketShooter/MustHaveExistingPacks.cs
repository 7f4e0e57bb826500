using System;

namespace PocketShooter
{
    /// <summary>
    /// Checking if drop bundle contains <see cref="DropPackDefinition"/> with existing IDs.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustHaveExistingPacks : System.Attribute, ISelfContainedAttribute
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PocketShooter.MustHaveExistingPacks"/> class.
        /// </summary>
        public MustHaveExistingPacks() { }

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            var definition = obj as DropBundleDefinition;
            if( definition == null )
            {
                return false;
            }

            // The array must not be null, since foreach over null throws.
            string[] packs = definition.pack;
            foreach( string id in packs )
            {
                // "" is valid value
                if( !string.IsNullOrEmpty( id ) && !IdHelper.IDExistsIn( id, IdType.DropPack ) )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Description for logging purposes.
        /// </summary>
        public string Description { get { return "Check if class contains existing droppacks."; } }
        /// <summary>
        /// Error message for logging purposes.
        /// </summary>
        public string ErrorMessage { get { return "references undefined droppacks."; } }
    }
}
