/*
 * Caches per-type field lists and per-field setter delegates, so many rows can be written into
 * objects without repeating reflection lookups. GetFields must run for a type first: it picks
 * fields by the same rules as DefinitionParser and records a setter for each plain field, or an
 * element setter and a length for each array. Only after that do SetField, SetArrayValue and
 * GetArrayLength find their entries. All caches are static and keyed by Type or FieldInfo, so they
 * last for the whole run.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using UnityEngine;

namespace PocketShooter
{
    public static class DefinitionsActivator
    {
        /// <summary>
        /// Filled once per type; the columns given on that first call decide the array lengths
        /// stored for every later call.
        /// </summary>
        static Dictionary<Type, FieldInfo[]> _fieldCache = new Dictionary<Type, FieldInfo[]>();
        static Dictionary<FieldInfo, Action<object, FieldInfo, string>> _setters = new Dictionary<FieldInfo, Action<object, FieldInfo, string>>();
        static Dictionary<FieldInfo, Action<Array, string, int>> _arraySetters = new Dictionary<FieldInfo, Action<Array, string, int>>();
        static Dictionary<FieldInfo, int> _arrayLength = new Dictionary<FieldInfo, int>();

        static void StringSetter(object instance, FieldInfo field, string val)
        {
            field.SetValue(instance, val);
        }

        /// <summary>
        /// int.Parse uses the current culture and has no decimal fallback, so a cell such as "12.0"
        /// or an empty string throws here.
        /// </summary>
        static void IntSetter(object instance, FieldInfo field, string val)
        {
            field.SetValue(instance, int.Parse(val));
        }

        static Action<object, FieldInfo, string> ConverterSetter(FieldInfo fieldInfo)
        {
            var converter = TypeDescriptor.GetConverter(fieldInfo.FieldType);
            // The converter is looked up once per field and reused by every call of the returned
            // delegate.
            return delegate (object instance, FieldInfo field, string val)
            {
                field.SetValue(instance, converter.ConvertFromInvariantString(val));
            };
        }

        static void StringArraySetter(Array instance, string val, int index)
        {
            instance.SetValue(val, index);
        }

        static void IntArraySetter(Array instance, string val, int index)
        {
            instance.SetValue(int.Parse(val), index);
        }

        static Action<Array, string, int> ConverterArraySetter(Type elementType)
        {
            var converter = TypeDescriptor.GetConverter(elementType);
            return delegate(Array instance, string val, int index)
            {
                instance.SetValue(converter.ConvertFromInvariantString(val), index);
            };
        }

        public static int GetArrayLength(FieldInfo fieldInfo)
        {
            // Passes 0 as the fallback for a field that GetFields did not record as an array.
            return _arrayLength.Get(fieldInfo, 0);
        }

        public static void SetField(object instance, FieldInfo field, string val)
        {
            // Indexing the dictionary throws KeyNotFoundException for a field that GetFields has
            // not seen.
            _setters[field](instance, field, val);
        }

        public static void SetArrayValue(Array instance, FieldInfo field, string val, int index)
        {
            // Also needs GetFields first; the caller creates the Array, and index must fit inside
            // it.
            _arraySetters[field](instance, val, index);
        }

        public static FieldInfo[] GetFields(Type type, string[] columns)
        {
            FieldInfo[] fields;

            // On a cache hit the columns argument is ignored.
            if (!_fieldCache.TryGetValue(type, out fields))
            {
                var allFields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var relevantFields = new List<FieldInfo>();

                foreach (var field in allFields)
                {
                    var attributes = field.GetCustomAttributes(true);
                    // Same rules as DefinitionParser.ParseLine: a field whose only attribute is
                    // ErrorLogAttribute is dropped, and a private field needs ConfigProperty as
                    // its first attribute.
                    if (attributes.Length == 1 && attributes[0] is ErrorLogAttribute) continue;

                    if (field.IsPrivate)
                    {
                        attributes = field.GetCustomAttributes(true);
                        if (attributes.Length == 0 || !(attributes[0] is ConfigProperty)) continue;
                    }

                    relevantFields.Add(field);

                    var fieldType = field.FieldType;
                    // string and int get direct setters; every other non-array type, including
                    // enums and Params subclasses, goes through its TypeDescriptor converter.
                    if (fieldType == typeof(string))
                    {
                        _setters[field] = StringSetter;
                    }
                    else if (fieldType == typeof(int))
                    {
                        _setters[field] = IntSetter;
                    }
                    else if (!fieldType.IsArray)
                    {
                        _setters[field] = ConverterSetter(field);
                    }
                    else
                    {
                        // Counts header cells named after the field plus an underscore and digits,
                        // so chance_0 and chance_1 give 2.
                        _arrayLength[field] = FindLengthOfArray(field.Name, columns);

                        var elementType = fieldType.GetElementType();

                        if (elementType == typeof(string))
                        {
                            _arraySetters[field] = StringArraySetter;
                        }
                        else if (elementType == typeof(int))
                        {
                            _arraySetters[field] = IntArraySetter;
                        }
                        else
                        {
                             _arraySetters[field] = ConverterArraySetter(elementType);
                        }
                    }
                }

                fields = relevantFields.ToArray();
                _fieldCache[type] = fields;
            }

            return fields;
        }

        /// <summary>
        /// Same matching as DefinitionParser.FindLengthOfArray, but over the columns passed in.
        /// </summary>
        static int FindLengthOfArray(string fieldName, string[] columns)
        {
            int size = 0;

            for (int i = 0; i < columns.Length; i++)
            {
                string pattern = @"\b"+fieldName+@"_(\d*)\b";
                if (Regex.IsMatch(columns[i], pattern))
                { size++; }
            }

            return size;
        }
    }
}
