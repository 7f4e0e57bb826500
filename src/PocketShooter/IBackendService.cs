namespace PocketShooter
{
    public interface IBackendService : IService
    {
        /// <summary>
        /// The connection for the task's context, or null in offline mode unless throwIfMissing
        /// is set.
        /// </summary>
        BackendConnection GetConnection(TaskExecutionContext context, bool throwIfMissing);
    }
}
