/*
 * Indexes materials-per-raid definitions both ways, materials by area and raids by material, on
 * top of the base registry's lookup by raid ID. Both indexes are rebuilt whenever the base
 * dictionary is cached, and each getter also rebuilds its own index when it is null. The lookups
 * return Option.None rather than empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    [Serializable]
    public class MaterialsPerRaidRegistry : DefinitionsRegistry<MaterialsPerRaidDefinition>
    {
        /// <summary>
        /// Not serialized, so it is null after deserialization until CacheOnDictionary or a getter
        /// rebuilds it.
        /// </summary>
        [NonSerialized] private Dictionary<string, List<string>> _raidsPerMaterialCache;
        [NonSerialized] private Dictionary<string, HashSet<string>> _materialsPerAreaCache;

        public MaterialsPerRaidRegistry() : base(null)
        {
        }

        /// <summary>
        /// Runs the base caching first so AllDictionary is filled, then rebuilds both reverse
        /// indexes from All.
        /// </summary>
        protected override void CacheOnDictionary()
        {
            base.CacheOnDictionary();
            CacheMaterialsPerArea();
            CacheRaidsPerMaterial();
        }

        /// <summary>
        /// Definitions with no area ID are skipped; an area whose materials are all empty still
        /// gets an empty set, which GetMaterialsForArea reports as None.
        /// </summary>
        private void CacheMaterialsPerArea()
        {
            _materialsPerAreaCache = new Dictionary<string, HashSet<string>>();
            foreach (MaterialsPerRaidDefinition def in All)
            {
                if (string.IsNullOrEmpty(def.areaid))
                    continue;

                if (!_materialsPerAreaCache.ContainsKey(def.areaid))
                {
                    _materialsPerAreaCache.Add(def.areaid, new HashSet<string>());
                }

                foreach (string materialId in def.Material)
                {
                    if (!string.IsNullOrEmpty(materialId))
                    {
                        _materialsPerAreaCache[def.areaid].Add(materialId);
                    }
                }
            }
        }

        /// <summary>
        /// A raid ID is appended once per occurrence of a material in its list, so a material
        /// repeated within one definition lists that raid twice.
        /// </summary>
        private void CacheRaidsPerMaterial()
        {
            _raidsPerMaterialCache = new Dictionary<string, List<string>>();
            foreach (MaterialsPerRaidDefinition def in All)
            {
                foreach (string materialId in def.Material)
                {
                    if (!string.IsNullOrEmpty(materialId))
                    {
                        if (!_raidsPerMaterialCache.ContainsKey(materialId))
                        {
                            _raidsPerMaterialCache.Add(materialId, new List<string>());
                        }
                        _raidsPerMaterialCache[materialId].Add(def.id);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a fresh list built from the cached set, so the order follows the set's
        /// enumeration.
        /// </summary>
        public Option<List<string>> GetMaterialsForArea(string areaID)
        {
            if (_materialsPerAreaCache == null)
                CacheMaterialsPerArea();

            if (_materialsPerAreaCache.TryGetValue(areaID, out HashSet<string> materialIDs) && materialIDs.Count > 0)
            {
                return materialIDs.ToList();
            }
            return Option.None;
        }

        /// <summary>
        /// Reads the definition directly instead of the area index, dropping null or empty material
        /// entries.
        /// </summary>
        public Option<List<string>> GetMaterialsForRaid(string raidID)
        {
            if (AllDictionary.TryGetValue(raidID, out MaterialsPerRaidDefinition def)
                && def.Material != null && def.Material.Length > 0)
            {
                return def.Material.Where(material => !string.IsNullOrEmpty(material)).ToList();
            }
            return Option.None;
        }

        /// <summary>
        /// Returns the cached list itself, so changes made by the caller alter the index.
        /// </summary>
        public Option<List<string>> GetRaidsForMaterial(string materialId)
        {
            if (_raidsPerMaterialCache == null)
                CacheRaidsPerMaterial();

            if (_raidsPerMaterialCache.TryGetValue(materialId, out List<string> raidIDs) && raidIDs.Count > 0)
            {
                return raidIDs;
            }
            return Option.None;
        }
    }
}
