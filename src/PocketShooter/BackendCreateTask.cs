/*
 * Registers a new user. It posts the token that BackendInitTask left in the context, together with
 * the device id, to the create path. From the verified reply it saves the returned credentials and
 * starts the signed session on the connection. It then puts the game state and the A/B tests into
 * the context.
 */
using System.Collections;
using System.Collections.Generic;

namespace PocketShooter
{
	public class BackendCreateTask : AbstractBackendTask
	{
		#region implemented abstract members of AbstractBackendTask

		protected override IEnumerator DoExecuteCoroutine (TaskExecutionContext context, BackendConnection connection)
		{
			PSDebug.Log ("Execute BackendCreateTask");

			string path = connection.UserAction ("create");
			Dictionary<string, string> requestData = new Dictionary<string, string> {
				{ "token", (string)context ["token"] },
				{ DeviceIDUrlParam, Alsanor.DeviceInfo.DeviceId.uniqueIdentifier },
			};
			// No user id or password is set yet, so this request goes unsigned and the reply is
			// checked against the password the reply itself carries.
			yield return connection.DoPostForm (path, requestData, context.CancellationToken, true, response => {
				HandleResponse (context, connection, response);
			});
		}

		#endregion

		private void HandleResponse (TaskExecutionContext context, BackendConnection connection, Dictionary<string, object> response)
		{
			BackendMetaResponse metaData = BackendMetaResponse.FromJSON (response);
			BackendAuth auth = this.CreateAuth (metaData);
			connection.Authenticate (auth);
			connection.StartSession (metaData.SessionID, metaData.Sequence);

			context [GAME_STATE_KEY] = response ["data"];
			context [AB_TEST_KEY] = ABTests.FromJSON (response);
		}


		private BackendAuth CreateAuth (BackendMetaResponse response)
		{
			BackendAuth auth = new BackendAuth {
				UserID = response.UserID,
				Password = response.Password
			};
			auth.Save ();

			return auth;
		}
	}
}
