/*
 * Defines area entries that each hold an array of material IDs, plus a registry that answers
 * lookups in both directions: the materials of an area, and the areas that list a material. An
 * area lookup is cached by area ID once a matching definition is found. Reverse lookups scan all
 * definitions on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter {
    [Serializable]
    public class MaterialsPerAreaDefinition : Definition {
        protected string[] material;

        public MaterialsPerAreaDefinition() {
        }

        public MaterialsPerAreaDefinition(string[] materials) {
            material = materials;
        }

        public string[] Material {
            get { return material; }
        }
    }

    [Serializable]
    public class MaterialsPerAreaRegistry : DefinitionsRegistry<MaterialsPerAreaDefinition> {
        private Dictionary<string, List<string>> _materialsPerAreaCache;

        public MaterialsPerAreaRegistry ()
            : base(null)
        {
        }

        public List<string> GetMaterialsForArea (string areaId) {
            if (_materialsPerAreaCache == null) {
                _materialsPerAreaCache = new Dictionary<string, List<string>>();
            }

            List<string> materials;

            if (_materialsPerAreaCache.TryGetValue(areaId, out materials)) { // cached?
                return materials;
            }

            foreach (MaterialsPerAreaDefinition definition in All) {
                if (definition.ID() == areaId) {
                    materials = definition.Material.ToList();
                    // Null and empty entries are dropped before caching. Later calls for the same
                    // area return this same list object.
                    materials.RemoveAll((str) => { return str == null || string.IsNullOrEmpty(str); });
                    _materialsPerAreaCache.Add(areaId, materials);
                    return materials;
                }
            }
            
            // An unknown area gets a new empty list and is not cached, so each such call scans all
            // definitions again.
            return new List<string>();
        }

        public List<string> GetAreasForMaterial (string materialId) {
            List<string> result = new List<string>();
            foreach (MaterialsPerAreaDefinition definition in All) {
                foreach (string material in definition.Material) {
                    if (material == materialId && !result.Contains(definition.ID())) {
                        result.Add(definition.ID());
                        // Stopping at the first match means an area that lists the material twice
                        // is added once.
                        break;
                    }
                }
            }

            return result;
        }
    }
}
