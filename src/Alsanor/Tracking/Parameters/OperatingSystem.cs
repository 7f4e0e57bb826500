using UnityEngine;

namespace Alsanor.Tracking.Parameters
{
    public static class OperatingSystem
    {
        /// <summary>
        /// Recomputed on every read.
        /// </summary>
        public static string version
        {
            get
            {
                string operatingSystem = SystemInfo.operatingSystem;
                // Example: "Android OS 10 / API-29" splits into tokens and gives "10". "iPhone OS
                // 12_1" gives "12" and "1" and returns "12".
                string[] whitespaceSeparated = operatingSystem.Split(' ', '_');

                // Assume the token which is comprised only of digits and decimal 
                // point is the version number.  This will also get the number
                // from the device name (e.g. iPhone4,1)
                string versionNumber = operatingSystem;
                foreach (string piece in whitespaceSeparated)
                {
                    if (piece.Length > 0)
                    {
                        bool allDigits = true;
                        for (int iChar = 0; iChar < piece.Length; iChar++)
                        {
                            char c = piece[iChar];
                            // Punctuation counts too, so "12.1" or a lone "/" token matches and
                            // ends the search.
                            if (!char.IsDigit(c) && !char.IsPunctuation(c))
                            {
                                allDigits = false;
                                break;
                            }
                        }


                        if (allDigits)
                        {
                            versionNumber = piece;
                            break;
                        }
                    }
                }

                // With no matching token the whole operating system string is returned.
                return versionNumber;
            }
        }
    }
}
