/*
 * Draws a box gizmo around a building's mesh in the editor, only while the game is not playing and
 * DrawGizmo is on. The box is sized from the mesh of the first MeshFilter found on this object or
 * its children.
 */
using UnityEngine;

namespace PocketShooter
{
    public class BuildingPosition : LevelItemAbstract
    {
        public bool HasCollider;
        public bool DrawGizmo;
        public Color GizmoColor;
        [HideInInspector]
        public string AssetName;
        public string Folder = "Assets/Models/Environment/Buildings/";

        private MeshFilter _meshFilter;

        private void OnDrawGizmos()
        {
            if (!DrawGizmo || Application.isPlaying)
            {
                return;
            }

            // The filter is looked up once and cached. A null result is looked up again on every
            // gizmo pass.
            if (_meshFilter == null)
            {
                _meshFilter = GetComponentInChildren<MeshFilter>();
            }

            if (_meshFilter != null)
            {
                var m = _meshFilter.sharedMesh;
                if (!m)
                {
                    return;
                }
                var size = m.bounds.size;
                Gizmos.color = new Color(GizmoColor.r, GizmoColor.g, GizmoColor.b, GizmoColor.a);
                Gizmos.matrix = transform.localToWorldMatrix;
                // The box stands on the object's pivot in local space and ignores the mesh's
                // bounds centre. For example, a mesh 10 high gives a cube centred at y 5, with a
                // height of 10.5 because of the 5% margin.
                Gizmos.DrawCube(new Vector3(0, size.y * 0.5f, 0), size * 1.05f);
            }
        }
    }
}
