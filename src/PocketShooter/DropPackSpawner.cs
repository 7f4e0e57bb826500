using System;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Drops the loot of the level's kills: the drop bundle of each enemy killed (drop_bundle) is
    /// rolled through the drop tables, and each item falls where the enemy was hit, as a drop that
    /// makes its way to the player (IngameDropMover). A drop reaching the player is picked up: its
    /// item goes to the inventory. DropCount is the number of drops still out.
    /// </summary>
    public class DropPackSpawner : MonoBehaviour
    {
        /// <summary>
        /// A drop follows the player once the player is this close, and is picked up at
        /// PICKUP_RANGE after INITIAL_WAIT_IN_SECS lying where it fell.
        /// </summary>
        private const float FOLLOW_RANGE = 4f;
        private const float PICKUP_RANGE = 0.5f;
        private const float INITIAL_WAIT_IN_SECS = 1f;

        public int DropCount { get; private set; }

        public Action OnLastDropPickedUp = () => { };
        public event Action<Item> OnDropPickedUp = delegate { };

        void OnEnable()
        {
            EventMessenger.AddListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        void OnDisable()
        {
            EventMessenger.RemoveListener<EnemyDeathEvent>(OnEnemyDeath);
        }

        private void OnEnemyDeath(EnemyDeathEvent e)
        {
            if (string.IsNullOrEmpty(e.EnemyDefinition.drop_bundle))
            {
                return;
            }

            Transform player = GameplaySingletons.Get<FriendlyUnitTracker>().Player.transform;
            foreach (Item item in TournamentService.RollDropBundle(e.EnemyDefinition.drop_bundle))
            {
                Spawn(item, e.KillInfo.HitLocation, player);
            }
        }

        private void Spawn(Item item, Vector3 position, Transform player)
        {
            GameObject drop = GameObjectHelper.InstantiateResource(ResourcesFiles.DROPS_COMMON, position, Quaternion.identity);
            var mover = drop.AddComponent<IngameDropMover>();
            mover.Init(player, FOLLOW_RANGE, PICKUP_RANGE, INITIAL_WAIT_IN_SECS);
            mover.OnReachTarget = () => PickUp(item, drop);
            DropCount++;
        }

        private void PickUp(Item item, GameObject drop)
        {
            ServiceLocator.Get<GameStateService>().Write(() => { Persistency.Inventory.Add(item); });
            Destroy(drop);
            DropCount--;
            OnDropPickedUp(item);

            if (DropCount == 0)
            {
                OnLastDropPickedUp();
            }
        }
    }
}
