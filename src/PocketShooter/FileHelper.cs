using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// File operations for saved data. A hash protected file has a manifest file beside it that
    /// holds the SHA-256 hex of seed + text, so a file changed or cut off outside the game is
    /// not read back.
    /// </summary>
    public static class FileHelper
    {
        private const string TEMP_SUFFIX = ".tmp";

        /// <summary>
        /// Returns the text of the file, or null when the file or its manifest is missing or the
        /// hash in the manifest does not match the text.
        /// </summary>
        public static string TryReadHashProtectedTextFile(string file, string manifestFile, string hashSeed)
        {
            if (!File.Exists(file) || !File.Exists(manifestFile))
            {
                return null;
            }

            string text = File.ReadAllText(file);
            string storedHash = File.ReadAllText(manifestFile).Trim();
            if (!string.Equals(storedHash, Hash(hashSeed, text), StringComparison.OrdinalIgnoreCase))
            {
                Debug.LogWarning("Hash in manifest does not match file: " + file);
                return null;
            }
            return text;
        }

        /// <summary>
        /// Writes the text to a temp file and then moves it over the file, so a reader never sees
        /// a half written file; then writes the manifest the same way. With overwrite false an
        /// existing file is kept and an IOException thrown.
        /// </summary>
        public static void WriteAllTextAtomicWithManifest(string file, string text, string manifestFile, string hashSeed, bool overwrite)
        {
            WriteAllTextAtomic(file, text, overwrite);
            WriteAllTextAtomic(manifestFile, Hash(hashSeed, text), overwrite);
        }

        public static void DeleteFile(string file)
        {
            Alsanor.Tracking.Tools.File.SafeDelete(file);
        }

        public static void CreateParentDirectoryForFile(string file)
        {
            string directory = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private static void WriteAllTextAtomic(string file, string text, bool overwrite)
        {
            if (!overwrite && File.Exists(file))
            {
                throw new IOException("file exists: " + file);
            }
            CreateParentDirectoryForFile(file);
            Alsanor.Tracking.Tools.File.SafeWriteAllText(file, text, TEMP_SUFFIX);
        }

        private static string Hash(string seed, string text)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(seed + text));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
