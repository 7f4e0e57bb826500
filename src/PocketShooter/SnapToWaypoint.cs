/*
 * Each time it is enabled, puts the unit on the closest waypoint in its MovementData's layers
 * within 20 units and makes that waypoint its target. If no waypoint is found, the unit stays
 * where it is.
 */
using UnityEngine;

namespace PocketShooter
{
    [RequireComponent(typeof(MovementData))]
    public class SnapToWaypoint : MonoBehaviour
    {
        MovementData _movementData;

        void Awake()
        {
            _movementData = GetComponent<MovementData>();
        }

        void OnEnable()
        {
            Snap();
        }

        public void Snap()
        {
            var waypoint = SceneQueries.FindClosestWaypoint(transform.position, _movementData.WaypointsLayer, 20f);

            if (waypoint != null)
            {
                UpdateMovement(waypoint);
            }
        }

        void UpdateMovement(Transform target)
        {
            transform.position = target.position;
            _movementData.SetTarget(target);
        }
    }
}
