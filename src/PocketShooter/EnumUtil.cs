using System;

namespace PocketShooter
{
    public static class EnumUtil
    {
        /// <summary>
        /// Parses an enum name ignoring case; null, an unknown name or a number that names no value gives
        /// default(T).
        /// </summary>
        public static T ParseEnum<T>(string value) where T : struct, Enum
        {
            T result;
            if (value != null && Enum.TryParse(value, true, out result) && Enum.IsDefined(typeof(T), result))
            {
                return result;
            }
            return default(T);
        }
    }
}
