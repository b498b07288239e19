// Stand-in for JsonFx.Json's JsonConverter (plain; see README): a custom reader/writer for the types it accepts.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace JsonFx.Json
{
	public abstract class JsonConverter
	{
		public abstract bool CanConvert(Type t);

		// Called with the parsed value (Dictionary<string, object>, string, bool, int, long, double, object[]).
		public abstract object ReadJson(Type type, object value);

		public abstract object ReadJson(Type type, Dictionary<string, object> value);

		// Its result is written in place of the value.
		public abstract object WriteJson(Type type, object value);

		protected float CastFloat(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		protected int CastInt(object value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
