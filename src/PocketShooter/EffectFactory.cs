using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Spawns the visual effects (prefabs under Resources/FX) and the damage numbers.
    /// </summary>
    public static class EffectFactory
    {
        private const string HIT_TEXT_PREFAB_NAME = "HitText";

        /// <summary>
        /// Spawns the named effect, or nothing for an empty name. With clipAtNearPlane an effect closer
        /// to the main camera than its near plane is moved onto it; a lifetime above zero removes the
        /// effect after that many seconds; with checkDebugSwitch nothing spawns while Global.DebugVFX is
        /// off.
        /// </summary>
        public static Transform SpawnEffect(string effectName, Vector3 position, Quaternion rotation, bool clipAtNearPlane = false,
                                            float lifetime = 0f, Transform parent = null,
                                            SpawnHelper.PoolType poolType = SpawnHelper.PoolType.Default, bool checkDebugSwitch = true)
        {
            if (string.IsNullOrEmpty(effectName) || (checkDebugSwitch && !Global.DebugVFX))
            {
                return null;
            }

            if (clipAtNearPlane)
            {
                Transform view = Camera.main.transform;
                Vector3 local = view.InverseTransformPoint(position);
                if (local.z < Camera.main.nearClipPlane)
                {
                    local.z = Camera.main.nearClipPlane;
                    position = view.TransformPoint(local);
                }
            }

            Transform effect = SpawnHelper.Spawn(ResourcePaths.RESOURCES_PATH_FX + effectName, position, rotation, poolType);
            effect.parent = parent;
            if (lifetime > 0f)
            {
                Object.Destroy(effect.gameObject, lifetime);
            }
            return effect;
        }

        /// <summary>
        /// Shows a damage number rising from the hit point. The number's text and colour are set by the
        /// prefab's RiseAndFadeText, which waits for the text library (TextMeshPro) to come into the
        /// build.
        /// </summary>
        public static void SpawnHitText(string text, Vector3 position, int damageType, bool critical)
        {
            if (!Global.DebugHitTextVFX)
            {
                return;
            }

            SpawnHelper.Spawn(HIT_TEXT_PREFAB_NAME, position, Quaternion.identity, SpawnHelper.PoolType.Text);
        }
    }
}
