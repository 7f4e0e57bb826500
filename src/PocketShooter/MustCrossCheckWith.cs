using System;
using System.Diagnostics;

namespace PocketShooter
{
    /// <summary>
    /// Editor-only field check for the data validator; the Conditional attribute drops its use
    /// outside UNITY_EDITOR builds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    [Conditional("UNITY_EDITOR")]
    public class MustCrossCheckWith : Attribute
    {
        public readonly IdType IdType;
        public readonly bool EmptyAllowed;

        public MustCrossCheckWith(IdType idType, bool emptyAllowed)
        {
            IdType = idType;
            EmptyAllowed = emptyAllowed;
        }
    }
}
