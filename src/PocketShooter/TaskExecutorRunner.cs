using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// The component TaskExecutor runs its coroutines on when no GameController is alive.
    /// </summary>
    public class TaskExecutorRunner : MonoBehaviour
    {
    }
}
