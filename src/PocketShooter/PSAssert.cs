using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// A failed assertion is logged as an error and the caller goes on, so callers handle the
    /// failing case themselves after asserting.
    /// </summary>
    public static class PSAssert
    {
        public static void Validate(bool condition, string format = "assertion failed", params object[] args)
        {
            if (!condition)
                Fail(format, args);
        }

        public static void IsNotNull(object value, string format = "value is null", params object[] args)
        {
            if (value == null || (value is Object && !(Object)value))
                Fail(format, args);
        }

        public static void ValidString(string value, string format = "invalid string", params object[] args)
        {
            if (string.IsNullOrEmpty(value))
                Fail(format, args);
        }

        public static void IntGreaterThanZero(int value, string format = "value must be greater than zero", params object[] args)
        {
            if (value <= 0)
                Fail(format, args);
        }

        public static void Fail(string format, params object[] args)
        {
            Debug.LogError("Assertion failed: " + PSDebug.Format(format, args));
        }
    }
}
