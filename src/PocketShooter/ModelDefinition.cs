using System;

namespace PocketShooter
{
    /// <summary>
    /// The model of an enemy within a band of levels; an id has one row per band (see
    /// EnemiesModels.Get).
    /// </summary>
    [Serializable]
    public class ModelDefinition : Definition, IModelDefinition
    {
        [MustBeNonnegativeInt]
        public int level_min;
        [MustBeNonnegativeInt]
        public int level_max;
        /// <summary>
        /// Prefab name under EnemySpawner.MODELS_PREFAB_FOLDER.
        /// </summary>
        [MustNotBeNullOrEmptyString]
        public string model;
        protected string animator;
        protected float collider_width;
        protected float collider_height;

        public ModelDefinition() { }

        public string Model()
        {
            return model;
        }

        public string Animator()
        {
            return animator;
        }

        public float ColliderWidth()
        {
            return collider_width;
        }

        public float ColliderHeight()
        {
            return collider_height;
        }
    }
}
