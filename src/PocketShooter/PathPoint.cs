
/*
 * Sample point on a path: position, rotation, tangent and target distance data. As a struct, its
 * default Quaternion is all zeros rather than identity, and copies are independent.
 */
namespace PocketShooter
{
    public struct PathPoint
    {
        public float percentLocation;

        public UnityEngine.Vector3
            location;
        public UnityEngine.Quaternion rotation;
        public UnityEngine.Vector3 tangent;
        public UnityEngine.Vector3 distanceTargetVector;
        public float distanceTarget;
    }
}
