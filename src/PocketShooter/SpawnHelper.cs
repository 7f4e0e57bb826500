using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Pools of spawned copies of prefabs. A despawned copy is hidden and kept in its pool, and the
    /// next spawn of the same prefab from that pool shows it again instead of instantiating one, so
    /// the components added to it stay. Prefabs spawned by name load from Resources/Prefabs.
    /// </summary>
    public static class SpawnHelper
    {
        public enum PoolType
        {
            Default,
            Text
        }

        private static readonly Dictionary<Transform, Transform> _prefabOfSpawned = new Dictionary<Transform, Transform>();
        private static readonly Dictionary<PoolType, Dictionary<Transform, List<Transform>>> _despawned =
            new Dictionary<PoolType, Dictionary<Transform, List<Transform>>>();

        public static Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab, position, rotation, PoolType.Default);
        }

        public static Transform Spawn(string prefabName, Vector3 position, Quaternion rotation, PoolType poolType = PoolType.Default)
        {
            var prefab = ResourceLoader.GetResource<GameObject>(prefabName);
            return Spawn(prefab.transform, position, rotation, poolType);
        }

        /// <summary>
        /// Hides the spawned copy and puts it in the pool; a copy that was not spawned here is left as
        /// it is.
        /// </summary>
        public static void Despawn(this Transform instance, PoolType poolType = PoolType.Default)
        {
            Transform prefab;
            if (!_prefabOfSpawned.TryGetValue(instance, out prefab))
            {
                return;
            }

            _prefabOfSpawned.Remove(instance);
            instance.gameObject.SetActive(false);
            Despawned(poolType, prefab).Add(instance);
        }

        public static bool IsSpawned(this Transform instance)
        {
            return _prefabOfSpawned.ContainsKey(instance);
        }

        private static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, PoolType poolType)
        {
            List<Transform> despawned = Despawned(poolType, prefab);
            // Copies destroyed with their level are dropped.
            despawned.RemoveAll(copy => copy == null);

            Transform instance;
            if (despawned.Count > 0)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
                instance.position = position;
                instance.rotation = rotation;
                instance.gameObject.SetActive(true);
            }
            else
            {
                instance = ((GameObject)Object.Instantiate(prefab.gameObject, position, rotation)).transform;
            }

            _prefabOfSpawned[instance] = prefab;
            return instance;
        }

        private static List<Transform> Despawned(PoolType poolType, Transform prefab)
        {
            Dictionary<Transform, List<Transform>> pool;
            if (!_despawned.TryGetValue(poolType, out pool))
            {
                _despawned[poolType] = pool = new Dictionary<Transform, List<Transform>>();
            }

            List<Transform> copies;
            if (!pool.TryGetValue(prefab, out copies))
            {
                pool[prefab] = copies = new List<Transform>();
            }
            return copies;
        }
    }
}
