/*
 * Reads the user id, password, session id and sequence from the reply's "meta" object; the
 * sequence seeds the connection's X-Sequence counter through StartSession.
 */
using System.Collections.Generic;

namespace PocketShooter
{
	public class BackendMetaResponse
	{
		public string UserID;
		public string Password;
		public string SessionID;
		public int Sequence;

		public static BackendMetaResponse FromJSON(Dictionary<string, object> response)
		{
			var json = JSONDict.Wrap(response["meta"]);
			return new BackendMetaResponse {
				UserID = json.Get<string>("userId"),
				Password = json.Get<string>("password"),
				SessionID = json.Get<string>("sessionId"),
				Sequence = json.Get<int>("seq")
			};
		}
	}
}
