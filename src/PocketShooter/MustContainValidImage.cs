using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Checking if IAP Bundle contains valid <see cref="Texture2D"/> reference.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public class MustContainValidImage : System.Attribute, ISelfContainedAttribute
    {
        private string _path;
        private string _errorMessage;
        private bool _forced;

        /// <param name="forced">should it be forced</param>
        /// <param name="path">the starting path of this class</param>
        public MustContainValidImage(string path, bool forced)
        {
            _path = path;
            _forced = forced;
        }

        /// <summary>
        /// Tests the instance.
        /// </summary>
        public bool IsValid( object obj )
        {
            var iapBundle = obj as IAPBundle;
            if( iapBundle == null )
            {
                _errorMessage = "is not a valid IAPBundle";
                return false;
            }

            var imageReference = iapBundle.image;

            // An empty image is only allowed when the check is not forced.
            if ( string.IsNullOrEmpty( imageReference ) && !_forced )
            {
                return true;
            }


            // Both the image and its "_thumb" variant must exist. Example: path "IAP/" with image
            // "gems" needs "IAP/gems" and "IAP/gems_thumb".
            bool valid = ValidatorUtility.DoesResourceExist<Texture2D>( _path + imageReference );
            valid &= ValidatorUtility.DoesResourceExist<Texture2D>( _path + imageReference + "_thumb" );

            if( !valid )
            {
                _errorMessage = "contains invalid image reference: " + imageReference;
            }

            return valid;
        }

        /// <summary>
        /// Description for logging purposes.
        /// </summary>
        public string Description { get { return "Checking if IAP Bundle contains valid image + thumb."; } }
        /// <summary>
        /// Error message for logging purposes.
        /// </summary>
        public string ErrorMessage { get { return _errorMessage; } }
    }
}
