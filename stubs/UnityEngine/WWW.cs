// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests through HttpClient, headers both ways
// (response header names in upper case, as the engine gives them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        readonly Task m_Request;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Request = Send(postData, headers ?? new Dictionary<string, string>());
        }

        async Task Send(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                foreach (KeyValuePair<string, string> header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                {
                    var received = new Dictionary<string, string>();
                    received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                        received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    m_ResponseHeaders = received;
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.GetBaseException().Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Request.IsCompleted; } }
        /// <summary>
        /// Progress jumps from 0 to 1 when the request ends. Unity reports values in between while
        /// the download runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_Error : null; } }
        /// <summary>
        /// Until the request has ended, text is empty and error is null.
        /// </summary>
        public string text { get { return isDone ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return isDone ? m_ResponseHeaders : new Dictionary<string, string>(); } }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public Hashtable headers
        {
            get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                string body = string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")));
                return Encoding.UTF8.GetBytes(body);
            }
        }
    }
}
