// Stand-in for JsonFx.Json's JsonReader (plain; see README): the parsing is System.Text.Json's JsonDocument.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private string _input;
		private JsonReaderSettings _settings;

		public JsonReader(string input, JsonReaderSettings settings)
		{
			_input = input;
			_settings = settings;
		}

		// Text that is not JSON, or does not read as the asked type, gives null.
		public object Deserialize(Type type)
		{
			// Every exception is caught here, including a type mismatch deep inside the value;
			// JsonFx's own reader throws a JsonDeserializationException on malformed JSON instead.
			try
			{
				using (JsonDocument document = JsonDocument.Parse(_input ?? ""))
				{
					return Read(document.RootElement, type);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		private object Read(JsonElement element, Type type)
		{
			if (type == null || type == typeof(object))
			{
				return Untyped(element);
			}
			JsonConverter converter = _settings.GetConverter(type);
			if (converter != null)
			{
				object raw = Untyped(element);
				return Coerce(converter.ReadJson(type, raw), raw, element, type);
			}
			if (element.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(string))
			{
				return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
			}
			if (type.IsEnum)
			{
				return element.ValueKind == JsonValueKind.String ? Enum.Parse(type, element.GetString()) : Enum.ToObject(type, element.GetInt64());
			}
			if (type == typeof(DateTime))
			{
				return DateTime.Parse(element.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			if (type == typeof(bool))
			{
				return element.GetBoolean();
			}
			if (type == typeof(float))
			{
				return element.GetSingle();
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				return Convert.ChangeType(Number(element), type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), element.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in element.EnumerateArray())
				{
					array.SetValue(Read(item, type.GetElementType()), i++);
				}
				return array;
			}
			if (typeof(IDictionary).IsAssignableFrom(type))
			{
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
				Type[] types = type.IsGenericType ? type.GetGenericArguments() : new Type[] { typeof(string), typeof(object) };
				foreach (JsonProperty property in element.EnumerateObject())
				{
					object key = types[0].IsEnum ? Enum.Parse(types[0], property.Name) : Convert.ChangeType(property.Name, types[0], CultureInfo.InvariantCulture);
					dictionary[key] = Read(property.Value, types[1]);
				}
				return dictionary;
			}
			if (typeof(IList).IsAssignableFrom(type))
			{
				IList list = (IList)Activator.CreateInstance(type);
				Type itemType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(Read(item, itemType));
				}
				return list;
			}
			object instance = Activator.CreateInstance(type, true);
			Dictionary<string, MemberInfo> members = JsonNameAttribute.MembersOf(type);
			foreach (JsonProperty property in element.EnumerateObject())
			{
				MemberInfo member;
				if (!members.TryGetValue(property.Name, out member))
				{
					continue;
				}
				FieldInfo field = member as FieldInfo;
				if (field != null)
				{
					field.SetValue(instance, Read(property.Value, field.FieldType));
				}
				else
				{
					PropertyInfo info = (PropertyInfo)member;
					info.SetValue(instance, Read(property.Value, info.PropertyType), null);
				}
			}
			return instance;
		}

		// A converter's value in another type (the save file keeps ObscuredInt as a plain number)
		// goes through the field type's implicit conversion; a value handed back unchanged is read
		// again as that conversion's parameter type, so a float keeps every bit.
		private object Coerce(object value, object raw, JsonElement element, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (method.Name == "op_Implicit" && method.ReturnType == type)
				{
					Type from = method.GetParameters()[0].ParameterType;
					object argument = value == raw ? Read(element, from) : Convert.ChangeType(value, from, CultureInfo.InvariantCulture);
					return method.Invoke(null, new object[] { argument });
				}
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static object Number(JsonElement element)
		{
			int i;
			long l;
			if (element.TryGetInt32(out i))
			{
				return i;
			}
			if (element.TryGetInt64(out l))
			{
				return l;
			}
			return element.GetDouble();
		}

		// Untyped: objects as Dictionary<string, object>, arrays as object[] (Dictionary<string, object>[]
		// when every item is an object), numbers as int, long or double.
		private static object Untyped(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dictionary[property.Name] = Untyped(property.Value);
					}
					return dictionary;
				case JsonValueKind.Array:
					List<object> items = new List<object>();
					bool allObjects = true;
					foreach (JsonElement item in element.EnumerateArray())
					{
						items.Add(Untyped(item));
						allObjects &= item.ValueKind == JsonValueKind.Object;
					}
					if (allObjects && items.Count > 0)
					{
						return items.ConvertAll(item => (Dictionary<string, object>)item).ToArray();
					}
					return items.ToArray();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return Number(element);
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
