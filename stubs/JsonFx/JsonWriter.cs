// Stand-in for JsonFx.Json's JsonWriter (plain; see README): the writing is System.Text.Json's Utf8JsonWriter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		private StringBuilder _output;
		private JsonWriterSettings _settings;

		public JsonWriter(StringBuilder output) : this(output, new JsonWriterSettings())
		{
		}

		public JsonWriter(StringBuilder output, JsonWriterSettings settings)
		{
			_output = output;
			_settings = settings;
		}

		public static string Serialize(object value)
		{
			StringBuilder output = new StringBuilder();
			new JsonWriter(output).Write(value);
			return output.ToString();
		}

		// Appends the value's JSON to the output.
		public void Write(object value)
		{
			JsonWriterOptions options = new JsonWriterOptions();
			options.Indented = _settings.PrettyPrint;
			options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
				{
					WriteValue(writer, value);
				}
				_output.Append(Encoding.UTF8.GetString(stream.ToArray()));
			}
		}

		private void WriteValue(Utf8JsonWriter writer, object value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}
			Type type = value.GetType();
			JsonConverter converter = _settings.GetConverter(type);
			if (converter != null)
			{
				value = converter.WriteJson(type, value);
				if (value == null)
				{
					writer.WriteNullValue();
					return;
				}
				type = value.GetType();
			}
			if (value is string || value is char || type.IsEnum)
			{
				writer.WriteStringValue(value.ToString());
			}
			else if (value is bool)
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (value is DateTime)
			{
				writer.WriteStringValue(((DateTime)value).ToString("o", CultureInfo.InvariantCulture));
			}
			else if (type.IsPrimitive || value is decimal)
			{
				// Floats and doubles with round-trip precision, so they read back bit for bit.
				writer.WriteRawValue(((IFormattable)value).ToString(value is float || value is double ? "R" : null, CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					WriteValue(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)value)
				{
					WriteValue(writer, item);
				}
				writer.WriteEndArray();
			}
			else
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, MemberInfo> member in JsonNameAttribute.MembersOf(type))
				{
					writer.WritePropertyName(member.Key);
					FieldInfo field = member.Value as FieldInfo;
					WriteValue(writer, field != null ? field.GetValue(value) : ((PropertyInfo)member.Value).GetValue(value, null));
				}
				writer.WriteEndObject();
			}
		}
	}
}
