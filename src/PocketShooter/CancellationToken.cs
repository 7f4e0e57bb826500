namespace PocketShooter
{
    /// <summary>
    /// Tells a running task that it should stop. Disposing the token cancels it; TaskExecutor
    /// hands it out as the ICancelable of the task it runs.
    /// </summary>
    public class CancellationToken : DisposableObject
    {
    }
}
