using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Alsanor.Tracking
{
    /// <summary>
    /// Turns a track call into the GET URL the sender sends: scheme, host and path, the call name
    /// as the last path segment, and every data key as an escaped query parameter. For example host
    /// "test.tracking.example/w", call "event" and {name: "a b"} give
    /// "http://test.tracking.example/w/event?name=a%20b".
    /// </summary>
    public class UrlBuilder
    {
        private const string DEFAULT_SCHEME = "http://";

        private readonly string _baseUrl;

        /// <summary>
        /// The host comes as host and path with no scheme (see HostId); http is added then. A host
        /// that already names a scheme is kept as it is.
        /// </summary>
        public UrlBuilder(string hostName)
        {
            var baseUrl = hostName.Contains("://") ? hostName : DEFAULT_SCHEME + hostName;
            _baseUrl = baseUrl.TrimEnd('/');
        }

        public string BuildUrl(string callName, Dictionary<string, object> data)
        {
            var url = new StringBuilder(_baseUrl);
            url.Append('/').Append(Uri.EscapeDataString(callName));

            var separator = '?';
            foreach (var entry in data)
            {
                url.Append(separator)
                    .Append(Uri.EscapeDataString(entry.Key))
                    .Append('=')
                    .Append(Uri.EscapeDataString(ValueToString(entry.Value)));
                separator = '&';
            }

            return url.ToString();
        }

        /// <summary>
        /// Numbers are written with the invariant culture, so 1.5 is never sent as "1,5". Null is
        /// sent as an empty value.
        /// </summary>
        private static string ValueToString(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
