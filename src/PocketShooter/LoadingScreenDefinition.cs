using System;

namespace PocketShooter
{
    /// <summary>
    /// The id is a mission's story_type.
    /// </summary>
    [Serializable]
    public class LoadingScreenDefinition : Definition
    {
        /// <summary>
        /// Image name under "UINEW/loading_screen/"; empty for no image.
        /// </summary>
        public string loading_screen_image;

        public LoadingScreenDefinition() { }
    }
}
