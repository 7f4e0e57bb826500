/*
 * Turns tab-separated config text into a List<T>: the first line names the columns, and each later
 * row becomes a new T whose fields are matched to columns by name through reflection. Plain fields
 * go through their TypeDescriptor converter under the invariant culture, arrays gather numbered
 * columns such as pack_0 and pack_1, and a field of a Params subclass is filled recursively from
 * columns prefixed with the field's name. Conversion problems are logged and collected into a
 * per-object error text. _columns is set by Parse, so the other methods work only during a Parse
 * call.
 */
#define UNITY_EDITOR
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Globalization;
using UnityEngine;

namespace PocketShooter
{
    public class DefinitionParser<T> : TSVParser where T : new()
    {
        public bool DebugMode = false;

        /// <summary>
        /// Header cells of the current text; FindColumnIndex and FindLengthOfArray search it.
        /// </summary>
        private string[] _columns;

        private string _errorLog;

        public DefinitionParser()
        {
        }

        protected string[] Columns
        {
            get { return _columns; }
        }

        public override object Parse(string text)
        {
            var rows = new List<T>();
            var rowType = typeof(T);

            var stringReader = new StringReader(text);

            // Column positions in the header index every data row, so a cell's meaning comes from
            // its position.
            _columns = Split(stringReader.ReadLine());

            string line;
            while ((line = stringReader.ReadLine()) != null)
            {
                var parts = Split(line);

                // Rows whose first cell is empty, including blank lines, are skipped.
                if (parts.Length == 0 || string.IsNullOrEmpty(parts[0])) continue;

                var row = ParseLine(rowType, parts);

                rows.Add((T)row);

            }

            return rows;
        }

        object ParseLine(Type type, string[] parts, string prefix = "")
        {
            // Field initializers run here, so a field whose column is missing or empty keeps its
            // initializer value.
            var row = Activator.CreateInstance(type);

            // Includes protected and private fields, but private fields declared in base classes
            // are not returned by GetFields.
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            // Errors of a nested Params object stay with it, as the row only logs its own.
            string outerErrorLog = _errorLog;
            _errorLog = string.Empty;

            FieldInfo errorLogField = null;

            foreach (var field in fields)
            {
                var attributes = field.GetCustomAttributes(true);

                // A field whose only attribute is ErrorLogAttribute is not a column; at the end it
                // receives this object's error text.
                if (attributes.Length == 1 && attributes[0] is ErrorLogAttribute)
                {
                    errorLogField = field;
                    continue;
                }

                // A private field is read only when its first attribute is ConfigProperty; public
                // and protected fields are always tried.
                if (field.IsPrivate)
                {
                    attributes = field.GetCustomAttributes(true);
                    if (attributes.Length == 0 || !(attributes[0] is ConfigProperty)) continue;
                }

                ParseValue(field, row, prefix, parts);
            }

            // The error field is set only when something went wrong; otherwise it keeps whatever
            // it held before.
            if (errorLogField != null && !string.IsNullOrEmpty(_errorLog))
            {
                errorLogField.SetValue(row, _errorLog);
            }
            _errorLog = outerErrorLog;

            return row;
        }

        /// <summary>
        /// Fills one field of the instance from the row; a subclass may build a field its own way.
        /// </summary>
        protected virtual void ParseValue(FieldInfo field, object instance, string prefix, string[] parts)
        {
            // Arrays ignore prefix and find their columns by the bare field name.
            if (field.FieldType.IsArray)
            {
                _errorLog += ParseArray(field, instance, parts);
            }
            else
            {
                var colName = field.Name;
                if (!string.IsNullOrEmpty(prefix))
                {
                    colName = prefix + "_" + colName;
                }
                // Returns -1 when no header cell matches; a plain field is then left untouched, as
                // is one whose cell is empty.
                var colIndex = FindColumnIndex(colName);
                var isParams = field.FieldType.IsSubclassOf(typeof(Params));

                // A Params field is built from columns named after the field, an underscore and
                // the member name, e.g. a cost field with an int amount reads cost_amount. Only
                // this field's name is passed on, so a Params inside a Params reads the inner
                // field's name plus member, without the outer name.
                if (isParams) {
                    var parameters = ParseLine(field.FieldType, parts, field.Name);
                    field.SetValue(instance, parameters);
                    return;
                }
                else if (colIndex > -1 && parts[colIndex] != string.Empty)
                {
                    object value;
                    try
                    {
                        // Parsing under the invariant culture reads "1.5" the same on every
                        // machine; the converter throws on text it rejects.
                        value = TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString(parts[colIndex]);
                    }
                    catch (Exception e)
                    {
                        // An int cell such as "12.0" is kept as 12 by cutting at the first
                        // dot. The row is still flagged. A text like "abc" is flagged below and
                        // keeps the default.
                        int dottedInt;
                        if (field.FieldType == typeof(int) && int.TryParse(parts[colIndex].Split(new char[] { '.' })[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out dottedInt))
                        {
                            value = dottedInt;
                            PSDebug.LogError("There is a decimal point somewhere it doesn't belong, for more info use Data Validator. {0}", e.Message);
                            _errorLog += colName + "value should be an integer not a decimal.";
                        }
                        else
                        {
                            PSDebug.LogError("Definitions contained unparsable data.  Game will likely be severly unstable.  Please run Data Validator for more information. {0}", e);
                            _errorLog += colName + "value '" + parts[colIndex] + "' could not be parsed. Please ensure it is the correct type.";
                            value = null;
                        }
                    }
                    field.SetValue(instance, value);
                }
            }
        }

        string ParseArray(FieldInfo field, object row, string[] parts)
        {
            // Length is the count of header cells named after the field, an underscore and digits;
            // the indices looked up are 0 to length-1.
            var length = FindLengthOfArray(field.Name);
            var array = (Array)Activator.CreateInstance(field.FieldType, length);
            
            string errorLog = string.Empty;

            // If the header has pack_0, pack_1 and pack_3, length is 3, so pack_0 to pack_2 are
            // read and pack_3 never is.
            for (var i = 0; i < length; i++)
            {
                // If the numbering in the header has a gap (e.g. "_0" and "_2"), this returns -1
                // and the element keeps its default.
                var colIndex = FindColumnIndex(field.Name + "_" + i);
                var elementType = field.FieldType.GetElementType();

                if (elementType == null)
                {
                    Debug.LogError("elementType is null");
                }
                else
                {
                    var converter = TypeDescriptor.GetConverter(elementType);
                    // Missing columns and empty cells are skipped, leaving null for reference
                    // elements and 0 for ints in the new array.
                    var value = colIndex > -1 ? parts[colIndex] : null;
                    if (string.IsNullOrEmpty(value)) continue;

                    object convertedValue;
                    try
                    {
                        convertedValue = converter.ConvertFromInvariantString(value);
                    }
                    catch (Exception e)
                    {
                        int dottedInt;
                        if (elementType == typeof(int) && int.TryParse(value.Split(new char[] { '.' })[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out dottedInt))
                        {
                            convertedValue = dottedInt;
                            Debug.LogError("There is a decimal point somewhere it doesn't belong, for more info use Data Validator. " + e.Message);
                            errorLog += field.Name + "_" + i + "value should be an integer not a decimal.";
                        }
                        else
                        {
                            Debug.LogError("Definitions contained unparsable data.  Game will likely be severly unstable.  Please run Data Validator for more information.");
                            errorLog += field.Name + "_" + i + "value '" + value + "' could not be parsed. Please ensure it is the correct type.";
                            // errorLog holds every message for this array so far, so this also
                            // logs the earlier ones again.
                            Debug.LogError(errorLog);
                            convertedValue = null;
                        }
                    }
                    array.SetValue(convertedValue, i);
                }
            }

            field.SetValue(row, array);

            // Returned so ParseValue can append it to the object's error text.
            return errorLog;
        }

        int FindColumnIndex(string colName)
        {
            for (var i = 0; i < _columns.Length; ++i)
            {
                // Exact, case-sensitive match; if a name repeats, the first matching header wins.
                if (_columns[i] == colName)
                {
                    return i;
                }
            }
            return -1;
        }

        int FindLengthOfArray(string fieldName)
        {
            int size = 0;

            for (int i = 0; i < _columns.Length; i++)
            {
                // \b on both sides keeps other names from matching: for a field item, item_0
                // counts but item_count_0 and big_item_0 do not; \d* also lets a header of just
                // item_ count.
                string pattern = @"\b" + fieldName + @"_(\d*)\b";
                if (Regex.IsMatch(_columns[i], pattern))
                {
                    size++;
                }
            }

            return size;
        }
    }
}
