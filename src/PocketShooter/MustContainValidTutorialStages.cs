/*
 * Validates an arrow tutorial definition through its ActiveArrows map: no key's condition may be
 * undefined and no value, a dictionary of arrow infos, may be empty. Each of the two checks
 * appends at most one line to a shared StringBuilder, and the definition is valid exactly when
 * that text ends up empty.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace PocketShooter
{

    /// <summary>
    /// Checking if arrow tutorial definition contains valid paths and conditions related to these path areas.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class MustContainValidTutorialStages : System.Attribute, ISelfContainedAttribute
    {
        private string _errorMessage;

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            var definition = obj as ArrowTutorialDefinition;
            if( definition == null )
            {
                _errorMessage = "doesn't contain valid stages";
                return false;
            }
            var dict = definition.ActiveArrows;
            var sb = new StringBuilder();

            ValidateConditions( dict.Keys, sb );
            ValidatePaths( dict.Values, sb );

            // Overwritten on every call with a valid definition, so a passing run clears an
            // earlier message.
            _errorMessage = sb.ToString();

            return string.IsNullOrEmpty( _errorMessage );
        }

        private void ValidateConditions( IEnumerable<TutorialStageCondition> conditions, StringBuilder errors )
        {
            foreach( var condition in conditions )
            {
                if( condition.Condition == TutorialCondition.undefined )
                {
                    errors.Append( "contains invalid condition(s)\n" );
                    // Stops at the first undefined condition, so the message doesn't say how many
                    // are bad.
                    return;
                }
            }
        }

        private void ValidatePaths( IEnumerable<Dictionary<string, TutorialArrowInfo>> activeArrows, StringBuilder errors )
        {
            foreach( var path in activeArrows )
            {
                // A path with no arrow entries is invalid, and the loop stops at the first one
                // found.
                if( path.IsEmpty() )
                {
                    errors.Append( "contains invalid path(s)\n" );
                    return;
                }
            }
        }

        public string Description { get { return "Testing if arrow tutorial definition contains valid stages are fine."; } }
        public string ErrorMessage { get { return _errorMessage; } }
    }
}
