/*
 * Base for tab-separated parsers: Split breaks a line on tabs with no quoting and keeps empty
 * cells, so positions line up with the header. ReadLine returns the next non-blank line from
 * Reader as cells, or null at the end, which IsEOF detects.
 */
using System.IO;

namespace PocketShooter
{
    public abstract class TSVParser : IParser
    {
        readonly string _separator;
        /// <summary>
        /// Not assigned here; a subclass must set it before ReadLine is called.
        /// </summary>
        protected StringReader Reader;

        protected TSVParser()
        {
            _separator = "\t";
        }

        public abstract object Parse(string text);

        protected string[] Split(string text)
        {
            return text.Split(_separator.ToCharArray());
        }

        protected string[] ReadLine()
        {
            string text;
            string cleansed;
            do
            {
                text = Reader.ReadLine();
                if (text == null) return null;

                // Lines made only of tabs and spaces count as blank and are skipped.
                cleansed = text.Replace("\t", string.Empty);
                cleansed = cleansed.Replace(" ", string.Empty);
            } while (cleansed == string.Empty);

            return Split(text);
        }

        protected bool IsEOF(string[] line)
        {
            return line == null;
        }
    }
}
