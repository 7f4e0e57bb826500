/*
 * Base for components that draw editor gizmos, switching the gizmo color and alpha between a
 * subclass default and a caller-supplied color.
 */
using UnityEngine;

namespace PocketShooter
{
    public abstract class DrawGizmosAbstract : MonoBehaviour
    {
        public bool DrawGizmo = true;
        public float GizmoAlpha;
        public Color GizmoColor;

        public void ChangeGizmoColor(bool hasEnemies, Color customColor)
        {
            Color color = hasEnemies ? customColor : DefaultColor();
            // When enemies are present, alpha is fixed at 0.5 rather than taken from customColor.
            float alpha = hasEnemies ? 0.5f : DefaultAlpha();

            GizmoColor = color;
            GizmoAlpha = alpha;
        }

        public abstract float DefaultAlpha();
        public abstract Color DefaultColor();
    }
}
