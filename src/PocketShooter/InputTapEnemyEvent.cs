using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Sent when the player taps an enemy: where on the screen, and the enemy tapped.
    /// </summary>
    public class InputTapEnemyEvent : GameEvent
    {
        public readonly Vector2 ScreenPosition;
        public readonly Transform Enemy;

        public InputTapEnemyEvent(Vector2 screenPosition, Transform enemy)
        {
            ScreenPosition = screenPosition;
            Enemy = enemy;
        }
    }
}
