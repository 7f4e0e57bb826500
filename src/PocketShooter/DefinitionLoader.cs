namespace PocketShooter
{
    /// <summary>
    /// Reads a definition file and hands its text to a parser. A missing file parses as empty text.
    /// </summary>
    public static class DefinitionLoader
    {
        public static object FromFile(IParser parser, string path)
        {
            string text = TextLoader.LoadTextFromFile(path);
            if (text == null)
                PSDebug.LogError("DefinitionLoader: file not found: {0}", path);
            return parser.Parse(text ?? string.Empty);
        }

        public static object FromFile<TParser>(string path) where TParser : IParser, new()
        {
            return FromFile(new TParser(), path);
        }
    }
}
