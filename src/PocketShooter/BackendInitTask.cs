/*
 * Requests the init path without reply verification and stores the reply's "token" in the context,
 * where BackendCreateTask reads it.
 */
using System.Collections.Generic;
using System.Collections;

namespace PocketShooter
{
	public class BackendInitTask : AbstractBackendTask
	{
		#region implemented abstract members of AbstractBackendTask
		protected override IEnumerator DoExecuteCoroutine (TaskExecutionContext context, BackendConnection connection)
		{

			PSDebug.Log ("Execute BackendInitTask");

			TrackingService.TrackWakeup ("3");
			yield return connection.DoGet (
                connection.UserAction("init"),
                null,
                context.CancellationToken,
                false,
                response => HandleResponse(context, response)
			);
		}
		#endregion

		private static void HandleResponse (TaskExecutionContext context, Dictionary<string, object> response)
		{
            context["token"] = response["token"];
		}
	}
}
