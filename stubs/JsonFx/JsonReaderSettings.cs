// Stand-in for JsonFx.Json's JsonReaderSettings (plain; see README).
using System;
using System.Collections.Generic;

namespace JsonFx.Json
{
	public class JsonReaderSettings
	{
		private List<JsonConverter> _converters = new List<JsonConverter>();

		public void AddTypeConverter(JsonConverter converter)
		{
			_converters.Add(converter);
		}

		// The first registered converter that accepts the type, or null.
		internal JsonConverter GetConverter(Type type)
		{
			foreach (JsonConverter converter in _converters)
			{
				if (converter.CanConvert(type))
				{
					return converter;
				}
			}
			return null;
		}
	}
}
