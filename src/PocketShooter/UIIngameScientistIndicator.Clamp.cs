using UnityEngine;

namespace PocketShooter {
    public partial class UIIngameScientistIndicator {
        /// <summary>
        /// Keeps a screen position within the bounds, each axis on its own.
        /// </summary>
        static void Clamp (ref Vector2 position, Vector2 min, Vector2 max){
            position.x = Mathf.Clamp(position.x, min.x, max.x);
            position.y = Mathf.Clamp(position.y, min.y, max.y);
        }
    }
}
