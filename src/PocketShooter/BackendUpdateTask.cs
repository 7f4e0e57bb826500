/*
 * Posts a serialized game state as a JSON body to the user's update path, signed once credentials
 * are set, with no reply verification and no callback; CloseOnError comes from the constructor.
 */
using System.Collections;

namespace PocketShooter {
	public class BackendUpdateTask : AbstractBackendTask	
	{
		private string _serializedGameState;

		public BackendUpdateTask (string serializedGameState, bool closeOnError = true)
		{
			CloseOnError = closeOnError;
			_serializedGameState = serializedGameState;
		}

		#region implemented abstract members of AbstractBackendTask

		protected override IEnumerator DoExecuteCoroutine (TaskExecutionContext context, BackendConnection connection)
		{
			PSDebug.Log ("Execute BackendUpdateTask");

			yield return connection.DoPostData (connection.UserAction ("update"), _serializedGameState, context.CancellationToken, false);
		}

		#endregion


	}
}
