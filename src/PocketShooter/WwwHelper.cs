using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PocketShooter
{
    public static class WwwHelper
    {
        /// <summary>
        /// "k=v&amp;k2=v2" with keys and values URL-encoded; values are written with the invariant
        /// culture, null as empty.
        /// </summary>
        public static string CreateQueryString<T>(IDictionary<string, T> parameters)
        {
            return string.Join("&", parameters.Select(pair =>
                Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture) ?? string.Empty)).ToArray());
        }
    }
}
