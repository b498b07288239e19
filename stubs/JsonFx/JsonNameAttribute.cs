// Stand-in for JsonFx.Json's JsonNameAttribute (plain; see README): the JSON key of a field or property.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JsonFx.Json
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonNameAttribute : Attribute
	{
		public string Name;

		public JsonNameAttribute(string jsonName)
		{
			Name = jsonName;
		}

		// The members the reader fills and the writer writes, keyed by JSON name: public instance
		// fields, and public properties with a getter and a setter.
		internal static Dictionary<string, MemberInfo> MembersOf(Type type)
		{
			Dictionary<string, MemberInfo> members = new Dictionary<string, MemberInfo>();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				members[NameOf(field)] = field;
			}
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetGetMethod() != null && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
				{
					members[NameOf(property)] = property;
				}
			}
			return members;
		}

		private static string NameOf(MemberInfo member)
		{
			JsonNameAttribute attribute = (JsonNameAttribute)GetCustomAttribute(member, typeof(JsonNameAttribute));
			return attribute != null ? attribute.Name : member.Name;
		}
	}
}
