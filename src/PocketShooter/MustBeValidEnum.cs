using System;
using System.Diagnostics;

namespace PocketShooter
{
    /// <summary>
    /// Editor-only field check for the data validator; the Conditional attribute drops its use
    /// outside UNITY_EDITOR builds. IsValid also serves callers directly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    [Conditional("UNITY_EDITOR")]
    public class MustBeValidEnum : Attribute
    {
        public readonly Type EnumType;

        public MustBeValidEnum(Type enumType)
        {
            EnumType = enumType;
        }

        /// <summary>
        /// True for a name of the enum (case ignored) or one of its values.
        /// </summary>
        public bool IsValid(object value)
        {
            var name = value as string;
            if (name != null)
            {
                foreach (var enumName in Enum.GetNames(EnumType))
                {
                    if (string.Equals(enumName, name, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                return false;
            }
            return value != null && Enum.IsDefined(EnumType, value);
        }
    }
}
