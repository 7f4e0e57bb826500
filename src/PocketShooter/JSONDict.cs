using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace PocketShooter
{
    /// <summary>
    /// Typed read access to a JSON object as MiniJSON gives it (Dictionary&lt;string, object&gt;, integers as
    /// long). Get returns default(T) when a key on the path is missing or the value cannot be converted; an
    /// exception thrown by the constructor of a type built from the value is passed on.
    /// </summary>
    public class JSONDict
    {
        private readonly IDictionary<string, object> _dict;

        private JSONDict(IDictionary<string, object> dict)
        {
            _dict = dict;
        }

        /// <summary>
        /// Wraps a JSON object; anything that is not one (null included) gives a wrapper without keys.
        /// </summary>
        public static JSONDict Wrap(object json)
        {
            var wrapped = json as JSONDict;
            if (wrapped != null)
            {
                return wrapped;
            }
            return new JSONDict(json as IDictionary<string, object>);
        }

        /// <summary>
        /// Parses JSON text whose top level is an object; returns null otherwise.
        /// </summary>
        public static JSONDict Parse(string json)
        {
            var dict = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            return dict == null ? null : new JSONDict(dict);
        }

        /// <summary>
        /// Follows the keys through nested objects and converts the value found to T.
        /// </summary>
        public T Get<T>(params string[] path)
        {
            object current = _dict;
            foreach (string key in path)
            {
                var dict = current as IDictionary<string, object>;
                if (dict == null || key == null || !dict.TryGetValue(key, out current))
                {
                    return default(T);
                }
            }

            object converted = Convert(current, typeof(T));
            return converted == null ? default(T) : (T)converted;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                return Convert(value, underlying);
            }

            if (type == typeof(JSONDict))
            {
                return value is IDictionary<string, object> ? Wrap(value) : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return ConvertList(value, type);
            }
            if (!type.IsEnum && type != typeof(string) && !typeof(IConvertible).IsAssignableFrom(type))
            {
                return Construct(value, type);
            }

            if (!(value is IConvertible))
            {
                return null;
            }
            try
            {
                if (type.IsEnum)
                {
                    return ConvertEnum(value, type);
                }
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException
                                      || e is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Enums are stored as their integer value or as their name.
        /// </summary>
        private static object ConvertEnum(object value, Type type)
        {
            var name = value as string;
            if (name != null)
            {
                return Enum.Parse(type, name, true);
            }
            return Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }

        private static object ConvertList(object value, Type type)
        {
            var items = value as IEnumerable;
            if (items == null || value is string || value is IDictionary)
            {
                return null;
            }

            Type itemType = type.GetGenericArguments()[0];
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items)
            {
                object converted = Convert(item, itemType);
                list.Add(converted == null && itemType.IsValueType ? Activator.CreateInstance(itemType) : converted);
            }
            return list;
        }

        /// <summary>
        /// Objects become types with a constructor taking a JSONDict or the dictionary, strings types with a
        /// constructor taking the string (such as AreaID).
        /// </summary>
        private static object Construct(object value, Type type)
        {
            var dict = value as IDictionary<string, object>;
            if (dict != null)
            {
                ConstructorInfo fromJsonDict = type.GetConstructor(new[] { typeof(JSONDict) });
                if (fromJsonDict != null)
                {
                    return Invoke(fromJsonDict, Wrap(dict));
                }
                ConstructorInfo fromDict = type.GetConstructor(new[] { typeof(Dictionary<string, object>) });
                if (fromDict != null && dict is Dictionary<string, object>)
                {
                    return Invoke(fromDict, dict);
                }
                return null;
            }

            var text = value as string;
            if (text != null)
            {
                ConstructorInfo fromString = type.GetConstructor(new[] { typeof(string) });
                return fromString == null ? null : Invoke(fromString, text);
            }
            return null;
        }

        private static object Invoke(ConstructorInfo constructor, object argument)
        {
            try
            {
                return constructor.Invoke(new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
