namespace PocketShooter
{
    public static class StringExtension
    {
        /// <summary>
        /// The part after the last separator, or the whole text when it holds none.
        /// </summary>
        public static string SubstringAfterLast(this string text, string separator)
        {
            int index = text.LastIndexOf(separator, System.StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(index + separator.Length);
        }
    }
}
