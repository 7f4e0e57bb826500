/*
 * A scene point that units move between. It keeps the list of transforms currently standing on it,
 * which MovementData updates as units arrive and leave. CoverPosition returns the parent when that
 * parent carries a CoverPosition component. Gizmo drawing shows a faint red sphere by default, and
 * DropOnTheFloor snaps the point down onto terrain.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PocketShooter
{
    [RequireComponent(typeof(SphereCollider))]
    public class Waypoint : DrawGizmosAbstract
    {
        public List<Transform> Occupants { get; private set; }

        public Waypoint()
        {
            // The list is created in the constructor, so it exists before any unit adds or removes
            // itself.
            Occupants = new List<Transform>();
        }

        public Transform CoverPosition
        {
            get
            {
                if (transform.parent == null)
                    return null;
                return transform.parent.GetComponent<CoverPosition>() == null ? null : transform.parent;
            }
        }

        SphereCollider _collider;
        void OnDrawGizmos()
        {
            if (!DrawGizmo) return;

            if (_collider == null)
            {
                _collider = GetComponent<SphereCollider>();
            }
            Gizmos.color = new Color(GizmoColor.r, GizmoColor.g, GizmoColor.b, GizmoAlpha);
            // The gizmo uses a fixed radius, whatever the size of the sphere collider.
            var radius = 0.6f;
            Gizmos.DrawWireSphere(transform.position, radius);
            Gizmos.DrawSphere(transform.position, radius);
        }

        public override float DefaultAlpha()
        {
            return 0.1f;
        }

        public override Color DefaultColor()
        {
            return Color.red;
        }

        public void DropOnTheFloor()
        {
            RaycastHit hit;
            // The ray only goes straight down. If no terrain lies below, the position is left
            // unchanged.
            if (Physics.Raycast(transform.position, Vector3.down, out hit, float.PositiveInfinity, LayerMaskUtil.TERRAIN))
            {
                transform.position = hit.point;
            }
        }
    }
}
