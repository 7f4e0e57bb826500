/*
 * Shared types for JSON mapping. These are delegates that write an object through a JsonWriter or
 * convert an input value, flags for when a member is ignored, reflection metadata for one member,
 * and a factory for wrappers.
 */
using System;

namespace Alsanor.LitJSON
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    /// <summary>
    /// These are flags, so Serializing | Deserializing (value 3) covers both directions, and Never
    /// is 0, the empty set.
    /// </summary>
    [Flags]
    public enum JsonIgnoreWhen
    {
        Never = 0,
        Serializing = 1,
        Deserializing = 2,
    }

    internal struct PropertyMetadata
    {
        public System.Reflection.MemberInfo Info;
        public bool IsField;
        public System.Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
