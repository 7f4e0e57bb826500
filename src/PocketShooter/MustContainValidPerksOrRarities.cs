/*
 * Validates a perk pack's rarityOrPerk array, where each entry must be a known perk ID or a value
 * that a MustBeValidEnum tester for RarityLevel accepts. A non-pack object or an empty array fails
 * at once. Otherwise every entry is checked and the failing ones are collected into the detail
 * text, which ErrorMessage puts after a fixed prefix.
 */
using System.Text;

namespace PocketShooter
{

    /// <summary>
    /// Checking if perk array of Perk definition contains valid perk reference.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustContainValidPerksOrRarities : System.Attribute, ISelfContainedAttribute
    {
        /// <summary>
        /// Set only on failure and not reset on success, so it can still hold the text from an
        /// earlier failed call.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            var pack = obj as PerkPackDefinition;
            if( pack == null )
            {
                _errorMessage = "is not a valid PerkPackDefinition";
                return false;
            }

            var perkOrRarity = pack.rarityOrPerk;;

            // A null or zero-length array fails before any entry is looked at.
            if( perkOrRarity == null || perkOrRarity.Length < 1 )
            {
                _errorMessage = "has no perks/rarities defined";
                return false;
            }

            var sb = new StringBuilder();
            var enumTester = new MustBeValidEnum( typeof( RarityLevel ) );
            bool retval = true;
            foreach( string id in perkOrRarity )
            {
                // Empty entries are recorded and the loop continues, so one pass reports every bad
                // entry.
                if( string.IsNullOrEmpty( id ) )
                {
                    sb.Append( "empty string\n" );
                    retval = false;
                    continue;
                }
                // Perk IDs are checked first, and only entries that aren't perks are tried as
                // rarity names.
                if( Definitions.Items.Perks.AllDictionary.ContainsKey( id ) )
                {
                    continue;
                }
                if( enumTester.IsValid( id ) )
                {
                    continue;
                }
                sb.Append( id );
                retval = false;
            }

            if( !retval )
            {
                _errorMessage = sb.ToString();
            }
            return retval;
        }

        /// <summary>
        /// Description for logging purposs.
        /// </summary>
        public string Description { get { return "Checking if perk array contains valid perk ids and/or rarities."; } }
        /// <summary>
        /// Error message for logging.
        /// </summary>
        public string ErrorMessage { get { return string.Format( "contains invalid perk ID or rarity enum: {0}", _errorMessage ); } }
    }
}
