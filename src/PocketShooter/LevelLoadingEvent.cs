using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Raised when a mission level starts loading; its listener owns the load and lets the level
    /// in (allowSceneActivation).
    /// </summary>
    public class LevelLoadingEvent : GameEvent
    {
        public readonly AsyncOperation Operation;

        public LevelLoadingEvent(AsyncOperation operation)
        {
            Operation = operation;
        }
    }
}
