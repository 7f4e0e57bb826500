using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Searches of the level's objects.
    /// </summary>
    public static class SceneQueries
    {
        /// <summary>
        /// The closest waypoint on the layers within the distance, or null.
        /// </summary>
        public static Transform FindClosestWaypoint(Vector3 position, LayerMask layers, float maxDistance)
        {
            Transform closest = null;
            float closestDistance = float.MaxValue;
            foreach (Collider collider in Physics.OverlapSphere(position, maxDistance, layers))
            {
                float distance = Vector3.Distance(position, collider.transform.position);
                if (collider.GetComponent<Waypoint>() != null && distance < closestDistance)
                {
                    closest = collider.transform;
                    closestDistance = distance;
                }
            }
            return closest;
        }
    }
}
