using System;

namespace PocketShooter
{
    /// <summary>
    /// Shows a property in the editor's inspector; only the editor reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExposePropertyAttribute : Attribute
    {
    }
}
