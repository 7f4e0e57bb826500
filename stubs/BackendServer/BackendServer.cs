// Stand-in for the game's backend server (BackendConnection and the Backend*Task classes talk to it). It listens
// on 127.0.0.1 at the given port (0: a free one) and keeps its users in memory:
//   GET  /users/init                    a one-time token
//   POST /users/create                  (form token, deviceId) a user with a password, a session and the new
//                                       player's state from Assets/Resources/initial_game_state.json
//   GET  /users/{id}/setup?deviceId=... the user's meta (a new session), state, AB tests, maintenance flag and
//                                       tournament setup; 404 for an unknown user
//   POST /users/{id}/update             (JSON state) keeps the state
//   POST /payments/{id}/android         (JSON receipt) refuses every receipt: its message is never "ok"
// A user's requests must carry X-Signature = sha1hex(path + sorted "k=v" parameters joined by "&" + body +
// password), else 403; update and payments must also carry the user's X-Session-Id and an X-Sequence above the
// last one accepted, else 403. Each answer that a user's request gets (but a refusal) carries X-Signature =
// sha1hex(body + password).
// A request the server fails on answers 500.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace BackendStubs
{
    public class BackendServer : IDisposable
    {
        private class User
        {
            public string Password;
            public string SessionId;
            public long Sequence;
            public JsonObject State;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly JsonObject _initialState;
        private readonly TextWriter _log;

        public BackendServer(int port, TextWriter log = null)
        {
            _initialState = LoadInitialState();
            _log = log;
            Port = port != 0 ? port : FreePort();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "BackendServer" }.Start();
        }

        public int Port { get; private set; }

        /// <summary>The user's state as the server keeps it (JSON), or null for an unknown user.</summary>
        public string GetState(string userId)
        {
            lock (_users)
            {
                User user;
                return _users.TryGetValue(userId, out user) ? user.State.ToJsonString() : null;
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }

                (int status, string body, User signedFor) answer;
                try
                {
                    lock (_users) answer = Handle(context.Request);
                }
                catch (Exception e)
                {
                    answer = (500, e.Message, null);
                }

                if (_log != null)
                    _log.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url.PathAndQuery, answer.status);
                byte[] bytes = Encoding.UTF8.GetBytes(answer.body);
                context.Response.StatusCode = answer.status;
                if (answer.signedFor != null)
                    context.Response.Headers["X-Signature"] = Sha1Hex(answer.body + answer.signedFor.Password);
                context.Response.ContentType = answer.status == 200 ? "application/json" : "text/plain";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        // The status, the body and the user whose password signs the answer (none for init and refusals).
        private (int, string, User) Handle(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            string requestBody = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            bool form = request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded");
            Dictionary<string, string> parameters = ParseParameters(form ? requestBody : request.Url.Query.TrimStart('?'));
            string[] parts = path.Trim('/').Split('/');

            if (path == "/users/init" && request.HttpMethod == "GET")
            {
                string token = Guid.NewGuid().ToString("N");
                _tokens.Add(token);
                return (200, new JsonObject { ["token"] = token }.ToJsonString(), null);
            }

            if (path == "/users/create" && request.HttpMethod == "POST")
            {
                string token;
                if (!parameters.TryGetValue("token", out token) || !_tokens.Remove(token))
                    return (403, "unknown token", null);
                string userId = Guid.NewGuid().ToString("N");
                var user = new User { Password = Guid.NewGuid().ToString("N"), SessionId = Guid.NewGuid().ToString("N"), State = (JsonObject)_initialState.DeepClone() };
                _users[userId] = user;
                return (200, SessionAnswer(userId, user, false).ToJsonString(), user);
            }

            User found;
            if (parts.Length != 3 || !(parts[0] == "users" || parts[0] == "payments") || !_users.TryGetValue(parts[1], out found))
                return (404, "not found", null);

            string signed = path + string.Join("&", parameters.Keys.OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + parameters[k]))
                + (form ? "" : requestBody) + found.Password;
            if (request.Headers["X-Signature"] != Sha1Hex(signed))
                return (403, "bad signature", null);

            if (parts[0] == "users" && parts[2] == "setup" && request.HttpMethod == "GET")
            {
                found.SessionId = Guid.NewGuid().ToString("N");
                found.Sequence = 0;
                return (200, SessionAnswer(parts[1], found, true).ToJsonString(), found);
            }

            long sequence;
            if (found.SessionId == null || request.Headers["X-Session-Id"] != found.SessionId
                || !long.TryParse(request.Headers["X-Sequence"], out sequence) || sequence <= found.Sequence)
                return (403, "bad session or sequence", null);
            found.Sequence = sequence;

            if (parts[0] == "users" && parts[2] == "update" && request.HttpMethod == "POST")
            {
                found.State = JsonNode.Parse(requestBody).AsObject();
                return (200, "{}", found);
            }

            if (parts[0] == "payments" && parts[2] == "android" && request.HttpMethod == "POST")
            {
                JsonNode.Parse(requestBody).AsObject();
                return (200, new JsonObject { ["message"] = "receipt refused" }.ToJsonString(), found);
            }

            return (404, "not found", null);
        }

        private static JsonObject SessionAnswer(string userId, User user, bool setup)
        {
            var answer = new JsonObject
            {
                ["meta"] = new JsonObject { ["userId"] = userId, ["sessionId"] = user.SessionId, ["seq"] = user.Sequence },
                ["data"] = user.State.DeepClone(),
                ["abTests"] = new JsonArray(),
            };
            if (setup)
            {
                answer["maintenance"] = false;
                answer["tournament"] = new JsonObject { ["missedMatchesPoints"] = 0 };
            }
            else
                answer["meta"]["password"] = user.Password;
            return answer;
        }

        private static Dictionary<string, string> ParseParameters(string text)
        {
            return text.Split('&').Where(pair => pair.Length > 0).Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "");
        }

        private static string Sha1Hex(string text)
        {
            using (SHA1 sha1 = SHA1.Create())
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        // The new player's state: the entry of initial_game_state.json that Configs/config.json names, found in the
        // Assets/Resources folder at GAME_RESOURCES_PATH or above the working or program folder, as the game does.
        private static JsonObject LoadInitialState()
        {
            string resources = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
            if (string.IsNullOrEmpty(resources))
            {
                resources = new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }
                    .SelectMany(start => Ancestors(new DirectoryInfo(start)))
                    .Select(dir => Path.Combine(dir.FullName, "Assets", "Resources"))
                    .First(Directory.Exists);
            }
            var config = JsonNode.Parse(File.ReadAllText(Path.Combine(resources, "Configs", "config.json")));
            var states = JsonNode.Parse(File.ReadAllText(Path.Combine(resources, "initial_game_state.json")));
            return states[(string)config["initial_game_state"]].AsObject();
        }

        private static IEnumerable<DirectoryInfo> Ancestors(DirectoryInfo dir)
        {
            for (; dir != null; dir = dir.Parent)
                yield return dir;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
