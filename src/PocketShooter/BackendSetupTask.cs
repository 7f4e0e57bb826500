/*
 * Resumes an existing user by loading the credentials that BackendCreateTask saved and
 * authenticating the connection, so the setup GET with the device id is signed and its reply
 * verified. It then starts the session and copies the game state, maintenance flag, tournament
 * setup and A/B tests into the context under the task's keys. A 404 becomes UserNotFoundException.
 */
using System.Collections.Generic;
using System.Collections;
using System;

namespace PocketShooter
{
    public class BackendSetupTask : AbstractBackendTask
    {
        public const string TOURNAMENT_SETUP_KEY = "BackendSetupTask.Setup";
        public const string TOURNAMENT_MAINTENANCE_KEY = "BackendSetupTask.Maintenance";
        #region implemented abstract members of AbstractBackendTask

        protected override IEnumerator DoExecuteCoroutine(TaskExecutionContext context, BackendConnection connection)
        {
            PSDebug.Log("Execute BackendSetupTask");

            TrackingService.TrackWakeup("3");

            Dictionary<string, string> getParams = new Dictionary<string, string>
                {
                    { DeviceIDUrlParam, Alsanor.DeviceInfo.DeviceId.uniqueIdentifier },
                };

            BackendAuth backendAuth = BackendAuth.Load();
            // Must come before DoGet: the user id goes into the path and the password into the
            // signature, and DoGet reads both when it builds the request.
            connection.Authenticate(backendAuth);
            yield return connection.DoGet(connection.UserAction("setup"),
                                          getParams,
                                          context.CancellationToken,
                                          true,
                                          response => HandleResponse(context, connection, response));
        }

        #endregion

        private void HandleResponse(TaskExecutionContext context, BackendConnection connection, Dictionary<string, object> response)
        {
			BackendMetaResponse metaData = BackendMetaResponse.FromJSON(response);
			connection.StartSession(metaData.SessionID, metaData.Sequence);

            context[GAME_STATE_KEY] = response["data"];

            JSONDict json = JSONDict.Wrap(response);
            context[TOURNAMENT_MAINTENANCE_KEY] = json.Get<bool>("maintenance");
			context[TOURNAMENT_SETUP_KEY] = json.Get <SMTournamentSetup>("tournament");
            context[AB_TEST_KEY] = ABTests.FromJSON(response);
        }

        protected override Exception MapException(BackendConnection connection, WwwErrorException e)
        {
            // Only 404 is mapped here, keeping the user id that was not found; other statuses
            // follow the base mapping.
            if (404 == (int)e.StatusCode) {
                return new UserNotFoundException(connection.UserID, e);
            }

            return base.MapException(connection, e);
        }
    }
}
