/*
 * Folder path constants, each ending in a slash so a file name or subfolder can be appended
 * directly. ROOT_RESOURCES is the project-relative folder; for example, joining it with
 * RESOURCES_PATH_DEFINITIONS gives Assets/Resources/Configs/Definitions/Exported/.
 */
namespace PocketShooter
{
    public static class ResourcePaths
    {
        public const string ROOT_RESOURCES = "Assets/Resources/";
        public const string LEVELS_PATH = "Levels/";
        public const string DOWNLOAD_PATH = "Downloaded/";
        public const string MODELS_PATH = "Models/";

        public const string RESOURCES_PATH_DEFINITIONS = "Configs/Definitions/Exported/";
        public const string RESOURCES_PATH_FX = "FX/";
        public const string RESOURCES_PATH_ENEMIES_VFX = "Characters/Enemies/Vfx/";
        /// <summary>
        /// Nested inside RESOURCES_PATH_ENEMIES_VFX, so changing that folder means changing this
        /// one too.
        /// </summary>
        public const string RESOURCES_PATH_ENEMIES_VFX_MATERIALS = "Characters/Enemies/Vfx/Materials/";

        public const string RESOURCES_PATH_PREFABS = "Prefabs/";
        /// <summary>
        /// Both UI and popup prefab folders sit under RESOURCES_PATH_PREFABS.
        /// </summary>
        public const string RESOURCES_PATH_UI_PREFABS = "Prefabs/UI/";
        public const string RESOURCES_PATH_UI_POPUP_PREFABS = "Prefabs/Popups/";
        public const string RESOURCES_PATH_TEASERS = "UINEW/teasers/";

        public const string RESOURCES_PATH_WEAPONS = "Weaponry/Weapons/";
        public const string RESOURCES_PATH_BULLETS = "Weaponry/Bullets/";
        public const string RESOURCES_PATH_FLASHES = "Weaponry/Flashes/";

        public const string RESOURCES_PATH_MODELS_PLAYER = "Characters/Players/";
        public const string RESOURCES_PATH_MODELS_NPCS = "Characters/Civilians/";
        public const string RESOURCES_PATH_ANIMATORS = "Characters/Animation/";
    }
}
