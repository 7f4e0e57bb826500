/*
 * Names of child transforms looked up by string. They cover rig bones, weapon attachment points,
 * bullet spawn, hit targets and level art groups.
 */
namespace PocketShooter
{
    public static class SpecialTransforms
    {
        public const string ROOT_TRANSFORM_NAME = "Root_M";
        public const string SPINE_TRANSFORM_NAME = "BackA_M";
        public const string TRANSFORM_BULLET_SPAWN = "bullet_spawn";
        public const string TRANSFORM_WEAPON_POS = "pos_R_weapon";
        public const string TRANSFORM_WEAPON_BACK_POS = "pos_Back_weapon";
        public const string TRANSFORM_HEAD = "Head_M";
        public const string TRANSFORM_HITTARGET_GROUNDLEFT = "GroundLeft_HitTarget";
        public const string TRANSFORM_HITTARGET_GROUNDRIGHT = "GroundRight_HitTarget";
        public const string TRANSFORM_HITTARGET_GROUNDFRONT = "GroundFront_HitTarget";
        public const string TRANSFORM_HITTARGET_GROUNDBACK = "GroundBack_HitTarget";
        /// <summary>
        /// The chest, head and four ground hit-target names all end with this suffix, so matching
        /// on it finds every one of them.
        /// </summary>
        public const string TRANSFORM_HITTARGET_POSTFIX = "HitTarget";
        public const string TRANSFORM_HITTARGET_CHEST = "Chest_HitTarget";
        public const string TRANSFORM_HITTARGET_HEAD = "Head_HitTarget";
        /// <summary>
        /// Level art, mood effects, lights and dynamic objects are grouped under the names from
        /// here to the end of the class.
        /// </summary>
        public const string TRANSFORM_LEVEL_ART = "_levelArt";
        public const string TRANSFORM_MOOD_VFX = "_mood";
        public const string TRANSFORM_MOOD_LIGHTS = "lights";
        public const string TRANSFORM_DYNAMIC = "Dynamic";
    }
}
