using System;

namespace PocketShooter
{

    /// <summary>
    /// Tagging derived <see cref="Definition"/> field with this attribute will result in it getting logged when validation fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ErrorLogAttribute : Attribute
    {
    }
}
