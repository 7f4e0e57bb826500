using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A unit in the level (the player, an enemy, a friendly); its health is the HealthData
    /// component on the same object.
    /// </summary>
    public class Unit : MonoBehaviour
    {
        public HealthData HealthData
        {
            get { return GetComponent<HealthData>(); }
        }

        /// <summary>
        /// While true the unit takes no damage.
        /// </summary>
        public bool Invulnerable { get; set; }

        public ModelDefinition ModelDefinition { get; private set; }

        /// <summary>
        /// Puts the unit on the named layer and gives it its armor and health, on the HealthData the
        /// object holds or on a new one.
        /// </summary>
        public void Init(IArmorDefinition armorDefinition, IHealthDefinition healthDefinition, ModelDefinition modelDefinition, string layer)
        {
            ModelDefinition = modelDefinition;
            gameObject.layer = LayerMask.NameToLayer(layer);

            HealthData healthData = HealthData;
            if (healthData == null)
            {
                healthData = gameObject.AddComponent<HealthData>();
            }
            healthData.Init(armorDefinition, healthDefinition);
        }
    }
}
