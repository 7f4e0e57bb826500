// Stand-in for the MiniJSON library: real JSON through System.Text.Json. Deserialize gives objects as
// Dictionary<string, object>, arrays as List<object>, integers as long, other numbers as double, strings, bools
// and null (and null for text that is not JSON); Serialize writes dictionaries, lists, strings, bools, numbers
// and enums (as their integer value), and any other object as its ToString() string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    /// <summary>
    /// Converts between JSON text and plain .NET values in both directions. Deserialize walks a
    /// parsed JsonDocument through ToObject. Serialize feeds a Utf8JsonWriter one value at a time
    /// through Write, which hands numbers to WriteNumber.
    /// </summary>
    public static class Json
    {
        static readonly JsonWriterOptions s_WriterOptions = new JsonWriterOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>Parses JSON text; returns null when the text is null or not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>Writes the object as JSON text.</summary>
        public static string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, s_WriterOptions))
                {
                    Write(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                        dict[property.Name] = ToObject(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long integer;
                    if (element.TryGetInt64(out integer))
                        return integer;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            var str = value as string;
            if (str != null)
            {
                writer.WriteStringValue(str);
                return;
            }

            if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
                return;
            }

            // Enums are written as numbers by converting them to their underlying integral type
            // first. The MiniJSON library matches no numeric type for a boxed enum, falls through
            // to ToString, and writes the enum's name as a string.
            if (value is Enum)
            {
                Type underlying = Enum.GetUnderlyingType(value.GetType());
                WriteNumber(writer, Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture));
                return;
            }

            if (WriteNumber(writer, value))
                return;

            if (value is char)
            {
                writer.WriteStringValue(value.ToString());
                return;
            }

            var dictionary = value as IDictionary;
            if (dictionary != null)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
                return;
            }

            var enumerable = value as IEnumerable;
            if (enumerable != null)
            {
                writer.WriteStartArray();
                foreach (object item in enumerable)
                    Write(writer, item);
                writer.WriteEndArray();
                return;
            }

            writer.WriteStringValue(value.ToString());
        }

        /// <summary>
        /// Writes integral types as integers and float / double / decimal as numbers; NaN and infinities, which JSON
        /// cannot hold, are written as null. Returns false when the value is not a number.
        /// </summary>
        static bool WriteNumber(Utf8JsonWriter writer, object value)
        {
            if (value is sbyte || value is short || value is int || value is long)
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            else if (value is byte || value is ushort || value is uint || value is ulong)
                writer.WriteNumberValue(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
            else if (value is float)
                WriteFinite(writer, (float)value);
            else if (value is double)
                WriteFinite(writer, (double)value);
            else if (value is decimal)
                writer.WriteNumberValue((decimal)value);
            else
                return false;
            return true;
        }

        static void WriteFinite(Utf8JsonWriter writer, float value)
        {
            if (float.IsNaN(value) || float.IsInfinity(value))
                writer.WriteNullValue();
            else
                writer.WriteNumberValue(value);
        }

        static void WriteFinite(Utf8JsonWriter writer, double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
                writer.WriteNullValue();
            else
                writer.WriteNumberValue(value);
        }
    }
}
