namespace PocketShooter
{

    /// <summary>
    /// Checking if given <see cref="Definition"/> has the required drop icon by it's name: ID() + "_drop"
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustHaveDropIcon : System.Attribute, ISelfContainedAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PocketShooter.MustHaveDropIcon"/> class.
        /// </summary>
        public MustHaveDropIcon()
        {
        }

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
			// These definition types pass without any icon lookup.
			if (obj is EnemyArmorDefinition
				|| obj is EnemyWeaponDefinition
				|| obj is PerkDefinition
				|| obj is ShopArmorDefinition
				|| obj is ShopWeaponDefinition)
			{
				return true;
			}

            // Anything else that is not a Definition fails.
            var definition = obj as Definition;
            if( definition == null )
            {
                return false;
            }

            // Blueprints go through the overload that takes the whole definition instead of its
            // ID.
            if( obj is BlueprintDefinition )
            {
                return ValidatorUtility.DoesDropIconExist( ( obj as BlueprintDefinition ) );
            }

            return ValidatorUtility.DoesDropIconExist( definition.ID() );
        }

        /// <summary>
        /// Description for logging purposes.
        /// </summary>
        public string Description { get { return "Check if drop icon exists for this class."; } }
        /// <summary>
        /// Error message for logging purposes.
        /// </summary>
        public string ErrorMessage { get { return "missing drop icon."; } }
    }
}
