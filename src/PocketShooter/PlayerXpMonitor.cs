/*
 * While enabled, routes enemy death events to API.GamePlay.EnemyKilled, and removes that listener
 * on disable so it is not added twice.
 */
using UnityEngine;

namespace PocketShooter {
    public class PlayerXpMonitor : MonoBehaviour {
        
        void OnEnable () {
            EventMessenger.AddListener<EnemyDeathEvent>(API.GamePlay.EnemyKilled);
        }
        
        void OnDisable () {
            EventMessenger.RemoveListener<EnemyDeathEvent>(API.GamePlay.EnemyKilled);
        }
    }
}
