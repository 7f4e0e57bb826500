using System;

namespace PocketShooter
{
    /// <summary>
    /// Hands backend tasks their connection: the one their context carries, else the game's
    /// shared one.
    /// </summary>
    public class BackendService : AbstractService, IBackendService
    {
        private readonly BackendConnection _connection;

        public BackendService(BackendConnection connection)
        {
            _connection = connection;
        }

        public BackendConnection GetConnection(TaskExecutionContext context, bool throwIfMissing)
        {
            var connection = context.Get<BackendConnection>(AbstractBackendTask.CONNECTION_KEY) ?? _connection;
            if (connection == null && throwIfMissing)
            {
                throw new InvalidOperationException("No backend connection");
            }
            return connection;
        }
    }
}
