using UnityEngine;

namespace PocketShooter {
    public class ScientistSpawner {
        public const string MODELS_PREFAB_FOLDER = "Characters/Civilians/";

        /// <summary>
        /// Spawn the scientist at the specified player's position for the specified mission.
        /// Initializes the friendly using the NPCDefinition of the generic scientist.
        /// </summary>
        /// <param name="player">Player to spawn around.</param>
        /// <param name="missionDefinition">Mission the scientist belongs to.</param>
        public static void Spawn (Player player, MissionDefinitionBase missionDefinition){
            PSAssert.Validate(player != null, "invalid player parameter");
            PSAssert.Validate(missionDefinition != null, "invalid mission definition parameter");
            
            // Every spawn uses the shared definition with ID "scientist", whatever the mission.
            NPCDefinition defOfScientist = Definitions.Npcs.GetByID("scientist");

            // Prefab path is the civilians folder plus the model name; spawns exactly at the
            // player with no rotation.
            GameObject friendlyGameObject = GameObjectHelper.InstantiateResource(MODELS_PREFAB_FOLDER + defOfScientist.Model(), player.transform.position, Quaternion.identity);

            Scientist friendlyBehaviour = friendlyGameObject.AddComponent<Scientist>();
            // Initialised before the spawn event, so listeners receive a ready scientist.
            friendlyBehaviour.Init(defOfScientist, missionDefinition, null);

            EventMessenger.Dispatch(new FriendlySpawnedEvent(friendlyBehaviour));
        }
    }
}
