using System;

namespace PocketShooter
{
    /// <summary>
    /// Marks a non-public definition field as filled from the column of its name. On a private
    /// field it must be the first attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConfigProperty : Attribute
    {
    }
}
