using System;

namespace PocketShooter
{
    /// <summary>
    /// A friendly character, such as the scientist.
    /// </summary>
    [Serializable]
    public class NPCDefinition : Definition
    {
        /// <summary>
        /// Prefab name under ScientistSpawner.MODELS_PREFAB_FOLDER.
        /// </summary>
        [MustNotBeNullOrEmptyString]
        protected string model;

        public NPCDefinition() { }

        public string Model()
        {
            return model;
        }
    }
}
