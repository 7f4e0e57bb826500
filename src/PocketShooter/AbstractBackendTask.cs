using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
    public abstract class AbstractBackendTask : CoroutineTask
    {
        protected const string DeviceIDUrlParam = "deviceId";
        public const string CONNECTION_KEY = "BackendTask.Connection";
        public const string GAME_STATE_KEY = "BackendTask.UserState";
        public const string AB_TEST_KEY = "BackendTask.ABTests";

        /// <summary>
        /// Shared by all backend tasks so only one runs at a time.
        /// </summary>
        private static AbstractBackendTask _currentTask;

        protected bool CloseOnError = true;

        protected abstract System.Collections.IEnumerator DoExecuteCoroutine(
            TaskExecutionContext context,
            BackendConnection connection);

        protected AbstractBackendTask()
        {
        }

        protected override void DoExecute(TaskExecutionContext context)
        {
            // Backend tasks run only as coroutines.
            throw new System.NotSupportedException();
        }

        protected virtual System.Exception MapException(
            BackendConnection connection,
            WwwErrorException rawException)
        {
            return RemoteExceptionHelper.MapException(rawException);
        }


		// Control the order in which backend tasks are executed (one at a time - no parallel execution allowed)
		protected override System.Collections.IEnumerator DoExecuteCoroutine(TaskExecutionContext context)
        {
			try
			{
				// Waits a frame at a time until the running task clears the slot.
				while (_currentTask != null)
				{
					yield return null;
				}
				// Claimed inside the try so the finally always frees the slot, even if the
				// coroutine is stopped early; a task stopped while still waiting leaves it alone.
				_currentTask = this;

				// Get the HTTP connection shared in this envionment or create one for our purpose if none exists... this might be null in offline cache mode, so don't throw an exception (null means offline mode)
				var connection = ServiceLocator.Get<IBackendService>().GetConnection(context, false);

				// Flattened, so a failed request inside a nested routine reaches the catch below.
				System.Collections.IEnumerator enumerator = TaskExecutor.Flatten(DoExecuteCoroutine(context, connection));
				while (true)
				{
					try
					{
						// MoveNext sits in its own try because a yield cannot be inside a try that
						// has a catch.
						if (!enumerator.MoveNext())
							yield break;
					}
					catch (WwwErrorException rawException)
					{
						// MapException(), which for instance maps ServerDownExceptions into ServerUnavailableTasks
						context.SetException(this.MapException(connection, rawException));

						// Expose the exception to the dependee task
						this.HandleException( connection );
						// Stores the raw exception while the context gets the mapped one.
						LastExecutionException = rawException;
						// and let the world know we're done
						yield break;
					}

					yield return enumerator.Current;
				}
			}
			finally
			{
				if (_currentTask == this)
				{
					_currentTask = null;
				}
			}
        }

        private void HandleException( BackendConnection connection )
        {
            if( CloseOnError == true && connection != null )
            {
                // Connection may be null in offline mode.
                connection.Dispose();
            }
            TrackingService.TrackGenericEvent( new GenericTrackingParam( GenericTrackedEventType.network, "error", string.Empty, 0, 0 ) );
        }

		protected T Get<T>(Dictionary<string, object> dict, params string[] keys)
        {
            var d = dict;
            // Walks nested dictionaries by every key but the last, e.g. Get<int>(d, "a", "b")
            // reads d["a"]["b"].
            for (int i = 0; i < keys.Count() - 1; i++)
            {
                d = (Dictionary<string, object>)d[keys[i]];
            }
            // Throws if no key is given or a key is missing.
            return (T)d[keys[keys.Count() - 1]];
        }
    }
}
