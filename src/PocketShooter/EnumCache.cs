using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// Name and value lookups of an enum, built once per enum type so parsing and naming do not go through
    /// reflection each time. Parse matches names exactly and throws on an unknown name.
    /// </summary>
    public static class EnumCache<T> where T : struct, Enum
    {
        private static readonly Dictionary<string, T> _valuesByName = new Dictionary<string, T>();
        private static readonly Dictionary<T, string> _namesByValue = new Dictionary<T, string>();

        static EnumCache()
        {
            foreach (string name in Enum.GetNames(typeof(T)))
            {
                var value = (T)Enum.Parse(typeof(T), name);
                _valuesByName[name] = value;
                if (!_namesByValue.ContainsKey(value))
                {
                    _namesByValue[value] = name;
                }
            }
        }

        public static T Parse(string name)
        {
            T value;
            if (name == null || !_valuesByName.TryGetValue(name, out value))
            {
                throw new ArgumentException(string.Format("'{0}' is not a name of {1}", name, typeof(T).Name), "name");
            }
            return value;
        }

        public static string ToString(T value)
        {
            string name;
            return _namesByValue.TryGetValue(value, out name) ? name : value.ToString();
        }
    }
}
