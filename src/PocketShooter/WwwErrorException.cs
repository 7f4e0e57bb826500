using System;
using System.Net;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A request that ended with an error. StatusCode is the HTTP status, taken from the response's
    /// STATUS header or else from the error text ("404 Not Found"); it is 0 when no response
    /// came, and ErrorReason then holds the error text.
    /// </summary>
    public class WwwErrorException : Exception
    {
        public WwwErrorException(WWW www) : base(string.Format("Request to {0} failed: {1}", www.url, www.error))
        {
            string reason = www.error;
            int statusCode;
            string statusLine = www.responseHeaders.Get("STATUS");
            if (!TryParseStatus(statusLine, 1, out statusCode, ref reason))
            {
                TryParseStatus(www.error, 0, out statusCode, ref reason);
            }

            StatusCode = (HttpStatusCode)statusCode;
            ErrorReason = reason;
        }

        public HttpStatusCode StatusCode { get; private set; }

        public string ErrorReason { get; private set; }

        /// <summary>
        /// Reads "[HTTP/1.1 ]404 Not Found": the code is the word at codeIndex, the reason the
        /// rest of the text when there is any.
        /// </summary>
        private static bool TryParseStatus(string text, int codeIndex, out int statusCode, ref string reason)
        {
            statusCode = 0;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            string[] parts = text.Trim().Split(new[] { ' ' }, codeIndex + 2);
            if (parts.Length <= codeIndex || !int.TryParse(parts[codeIndex], out statusCode))
            {
                statusCode = 0;
                return false;
            }

            if (parts.Length > codeIndex + 1)
            {
                reason = parts[codeIndex + 1];
            }
            return true;
        }
    }
}
