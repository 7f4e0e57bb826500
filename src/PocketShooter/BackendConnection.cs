/*
 * Builds, signs and sends HTTP requests to one backend host through Unity WWW, and turns each
 * reply into a dictionary. Tasks call a Do* method, which builds the headers right away and
 * returns the DoRequest coroutine for the task to yield on. Authenticate supplies the password
 * that turns on X-Signature. StartSession adds a session id and a sequence counter that each
 * signed request raises by one. A cookie taken from any reply is sent with every later request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Linq;
namespace PocketShooter
{

	public class BackendConnection : DisposableObject
	{

		public const string SESSION_COOKIE_NAME = "";
		private readonly string _host;
		private string _sessionID;
		private string _userID;
		private string _password;
		private int _sequence;
		private string _sessionCookie;
		public const string RESPONSE_HEADERS = "responseHeaders";
		public const string X_SIGNATURE = "X-Signature";
		public const string X_SEQUENCE = "X-Sequence";
		public const string X_SESSION_ID = "X-Session-Id";
		public const string X_CLIENT_VERSION = "X-Client-Version";
		public const string X_AB_CONFIG = "X-AB-Config";
		public const string COOKIE = "Cookie";

		public BackendConnection (string host)
		{
			_host = host;
		}

		public string UserID {
			get {
				return _userID;
			}
		}

		public Dictionary<string, object> NewContextDict ()
		{
			return new Dictionary<string, object> {
				{ "BackendTask.Connection", this }
			};
		}

		#region API

		/// <summary>
		/// Wraps the task in a context whose Data holds this connection under the same key
		/// NewContextDict uses; when onError is omitted, failures go to
		/// GameController.Instance.HandleError.
		/// </summary>
		public ICancelable Execute (AbstractBackendTask task, Action<TaskExecutionContext> onSuccess, Action<Exception> onError = null)
		{
			if (onError == null) {
				onError = GameController.Instance.HandleError;
			}
			return TaskExecutor.Execute (task, new TaskExecutionContext () {
				Data = new Dictionary<string, object> { { "BackendTask.Connection", this } },
				OnSuccess = onSuccess,
				OnError = onError
			});
		}

		/// <summary>
		/// Retry the previous request. Can only be called from within the error callback.
		/// </summary>
		public void RetryRequest ()
		{
			// Takes back the increment made by the last signed request so that the next one reuses
			// its number: after StartSession(id, 5) a request sends X-Sequence 6, and once this
			// runs the next request sends 6 again.
			_sequence--;
		}

		public void Authenticate (string userID, string password)
		{
			_userID = userID;
			_password = password;
		}

		public void Authenticate (BackendAuth auth)
		{
			this.Authenticate (auth.UserID, auth.Password);
		}

		public void StartSession (string sessionID, int sequence)
		{
			_sessionID = sessionID;
			_sequence = sequence;
		}

		public string TargetedAction (string target, string action = null)
		{
			// Builds "/target[/userID][/action]": with user "u1", UserAction("setup") gives
			// "/users/u1/setup", and before Authenticate UserAction("create") gives
			// "/users/create".
			StringBuilder pathBuilder = new StringBuilder ("/" + target);
			if (_userID != null) {
				pathBuilder.Append ('/').Append (_userID);
			}
			if (!string.IsNullOrEmpty (action)) {
				pathBuilder.Append ('/').Append (action);
			}
			return pathBuilder.ToString ();
		}

		public string UserAction (string action = null)
		{
			return TargetedAction ("users", action);
		}

		public string TournamentAction (string action = null)
		{
			return TargetedAction ("tournament", action);
		}

		public string PaymentAction ()
		{
			string platform = "android";
			return TargetedAction ("payments", platform);
		}

		public virtual IEnumerator DoGet (string path, Dictionary<string, string> urlParams, CancellationToken cancellationToken, bool verifyResponse, Action<Dictionary<string, object>> responseCallback)
		{
			if (IsCanceled) {
				// A canceled connection returns an empty enumerator, so a caller yielding on it
				// finishes at once with no request and no callback.
				return Enumerable.Empty <object>().GetEnumerator ();
			}

			PSDebug.Log ("Performing Request: {0}", path);
			if (null == responseCallback) {
				responseCallback = DevNullCallback;
			}

			// Without parameters the URL carries no "?"; the same parameters go to the header
			// builder so that the signature covers them.
			string transferUrl = null != urlParams ? path + '?' + WwwHelper.CreateQueryString (urlParams) : path;
			// Headers, including the next sequence number, are built here when DoGet is called
			// rather than when the coroutine runs, because only DoRequest is an iterator.
			WWW www = new WWW (AbsURL (transferUrl), null, CreateRequestHeaders (path, null, urlParams));

			return DoRequest (www, cancellationToken, verifyResponse, responseCallback);
		}

		public virtual IEnumerator DoPostForm (string path, Dictionary<string, string> formData, CancellationToken cancellationToken, bool verifyResponse, Action<Dictionary<string, object>> responseCallback)
		{
			if (IsCanceled) {
				return Enumerable.Empty <object>().GetEnumerator (); 
			}

			PSDebug.Log ("Performing Request: {0}, {1}", path, null == formData ? null : formData.ToDebugString ());
			if (null == responseCallback) {
				responseCallback = DevNullCallback;
			}

			WWW www = CreatePostFormWWW (path, formData);
			return DoRequest (www, cancellationToken, verifyResponse, responseCallback);
		}

		public virtual IEnumerator DoPostData (string path, string postDataBody, CancellationToken cancellationToken, bool verifyResponse, Action<Dictionary<string, object>> responseCallback = null)
		{
			if (IsCanceled) {
				return Enumerable.Empty <object>().GetEnumerator (); 
			}

			PSDebug.Log ("Performing Request: {0}, {1}", path, postDataBody);
			if (null == responseCallback) {
				responseCallback = DevNullCallback;
			}

			Dictionary<string, string> headers = CreateRequestHeaders (path, postDataBody);
			// Content-Type is added after signing, so it is not part of the digest.
			headers ["Content-Type"] = "application/json";
			WWW www = new WWW (AbsURL (path), Encoding.UTF8.GetBytes (postDataBody), headers);

			return DoRequest (www, cancellationToken, verifyResponse, responseCallback);
		}

		#endregion

		#region Low-Level IO 
		private WWW CreatePostFormWWW (string path, Dictionary<string, string> formData)
		{
			WWWForm wwwForm = new WWWForm ();
			foreach (var item in formData) {
				// Empty values are left out of the form, and the same filter is applied to what
				// gets signed below, so the form and its signature agree.
				if (string.IsNullOrEmpty (item.Value)) {
					PSDebug.Log ("Dropping empty param {0}", item.Key);
					continue;
				}
				wwwForm.AddField (item.Key, item.Value);
			}

			// Form fields are signed like URL parameters (sorted key=value pairs after the path)
			// with no body, and the form's own headers are then copied on top.
			Dictionary<string, string> headers = CreateRequestHeaders (path, null, formData.Where (item => !string.IsNullOrEmpty (item.Value)).ToDictionary (item => item.Key, item => item.Value)) ?? new Dictionary<string, string> ();
			foreach (DictionaryEntry header in wwwForm.headers) {
				headers [header.Key.ToString ()] = header.Value.ToString ();
			}

			return new WWW (AbsURL (path), wwwForm.data, headers);
		}

		private IEnumerator DoRequest (WWW www, CancellationToken cancellationToken, bool verifyResponse, Action<Dictionary<string, object>> responseCallback)
		{
			WWWConnectionMonitor monitor = new WWWConnectionMonitor (www);
			// Polls once per frame until the WWW finishes or the token is canceled, calling the
			// monitor's AssertLiveliness on every pass.
			while (!www.isDone && !cancellationToken.IsCanceled) {
				monitor.AssertLiveliness ();
				yield return null;
			}

			// A cancel that arrives after the download still drops the reply: there is no error
			// check, no cookie update and no callback.
			if (cancellationToken.IsCanceled) { //check canceled one more time after response is received
				yield break;
			}
				
			if (!string.IsNullOrEmpty (www.error)) {
				throw new WwwErrorException (www);
			}
				
			PSDebug.Log ("Request returned: {0}", www.url);
			Dictionary<string, object> response = ResponseAsDictionary (www);
			if (verifyResponse) {
				// Before Authenticate there is no stored password, so the reply is checked against
				// the password it carries in meta.password.
				string password = _password ?? JSONDict.Wrap (response).Get <string> ("meta", "password");
				string responseDigest = ResponseDigest (www.text, password);
				string sigHeader = www.responseHeaders.Get (X_SIGNATURE.ToUpper ());
				if (sigHeader != responseDigest) {
					throw new Exception (string.Format ("Singature mismatch in {0}. {1} vs {2}", www.url, sigHeader, responseDigest));
				}
			}
			// A reply with a cookie replaces the stored one, which CreateRequestHeaders then sends
			// on every later request.
			if (www.responseHeaders.ContainsKey ("SET-COOKIE")) {
				SetCookie (www.responseHeaders ["SET-COOKIE"]);
			}

			responseCallback (response);
		}

		private void SetCookie (string cookieValue)
		{
			//strip "; path=/"
			int index = cookieValue.IndexOf (';');
			// Keeps only the part before the first ';', so "sid=abc; path=/" becomes "sid=abc";
			// with no ';', or one at position 0, the whole value is kept.
			if (index > 0) {
				cookieValue = cookieValue.Substring (0, index);
			}

			PSDebug.Log ("Set cookie");
			_sessionCookie = cookieValue;
		}

		private Dictionary<string, string> CreateRequestHeaders (string path, string body = null, Dictionary<string, string> urlParams = null)
		{
			var result = new Dictionary<string, string> {
				{ X_CLIENT_VERSION, string.Format ("{0}-{1}", Config.OS, Config.Version) }
			};
			if (!string.IsNullOrEmpty (_sessionCookie)) {
				result.Add (COOKIE, _sessionCookie);
			}
			// The signature and session headers need Authenticate first; the sequence header also
			// needs StartSession, and each such call uses up one sequence number.
			if (null != _password) {
				result.Add (X_SIGNATURE, RequestDigest (path, body, urlParams));

				if (null != _sessionID) {
					result.Add (X_SEQUENCE, (++_sequence).ToString ());
					result.Add (X_SESSION_ID, _sessionID);
				}
			}

			if (Config.Enviroment != EnvironmentType.production) {
				string abConfigHeader = DevicePersistency.ABTestPinningHeader;
				if (!string.IsNullOrEmpty (abConfigHeader)) {
					result.Add (X_AB_CONFIG, abConfigHeader);
				}
			}

			return result;
		}

		private Dictionary<string, object> ResponseAsDictionary (WWW www)
		{
			var result = new Dictionary<string, object> {
				{ RESPONSE_HEADERS, www.responseHeaders }
			};

			if (!string.IsNullOrEmpty (www.text)) {
				// The body must be a JSON object for this cast; its keys are merged beside the
				// headers, and a body key named "responseHeaders" would replace them.
				Dictionary<string,object> parsedBody = (Dictionary<string, object>)MiniJSON.Json.Deserialize (www.text);
				foreach (KeyValuePair<string, object> pair in parsedBody) {
					result [pair.Key] = pair.Value;
				}
			}

			return result;
		}

		private string AbsURL (string path)
		{
			return _host + path;
		}

		#endregion

		#region Hashing & Signatures

		/// <summary>
		/// Digest that a reply is expected to carry: SHA1 of the raw body text followed by the
		/// password, which defaults to the stored one.
		/// </summary>
		public string ResponseDigest (string body, string password = null)
		{
			if (password == null) {
				password = _password;
			}
			return SHA1HexDigest (body + password);
		}

		public string RequestDigest (string path, string body = null, Dictionary<string, string> urlParams = null)
		{
			// The signed message is the path, then the sorted key=value pairs joined by "&" with
			// no "?", then the body, then the password: "/users/u1/setup" with {b:2, a:1} signs
			// "/users/u1/setupa=1&b=2" plus the password.
			StringBuilder messageBuilder = new StringBuilder (path);
			if (urlParams != null) {
				List<string> keys = urlParams.Keys.ToList ();
				keys.Sort ();
				messageBuilder.Append (keys.Select (key => string.Format ("{0}={1}", key, urlParams [key])).Join ("&"));
			}
			if (body != null) {
				messageBuilder.Append (body);
			}
			messageBuilder.Append (_password);
			return SHA1HexDigest (messageBuilder.ToString ());
		}

		private string SHA1HexDigest (string str)
		{
			using (SHA1 sha1 = SHA1.Create ()) {
				byte[] hashBytes = sha1.ComputeHash (ASCIIEncoding.UTF8.GetBytes (str));

				return hashBytes.Aggregate (new StringBuilder (), (acc, b) => {
					acc.Append (b.ToString ("x2"));
					return acc;
				}, acc => acc.ToString ());
			}
		}

		#endregion
		static readonly Action<Dictionary<string, object>> DevNullCallback = dict => {
			// do nothing
		};
	}
}
