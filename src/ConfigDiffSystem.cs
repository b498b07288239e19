using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Applies the A/B test differences to the settings assets: asset name → field name → value, with a
/// nested dictionary for the fields of a nested object. The differences apply to the assets already
/// loaded and to those loaded later. A new dictionary replaces the old one: every field the old one
/// changed first gets its own value back. Nothing applies while the "TweakSystemEnabled" PlayerPrefs
/// switch (on by default) is off.
/// </summary>
public class ConfigDiffSystem
{
	private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	private class Change
	{
		public object _Target;
		public FieldInfo _Field;
		public object _OriginalValue;
	}

	private static ConfigDiffSystem _instance;

	private readonly List<ConfigDiffObject> _assets = new List<ConfigDiffObject>();
	private readonly List<Change> _changes = new List<Change>();
	private Dictionary<string, object> _differences = new Dictionary<string, object>();

	public static ConfigDiffSystem Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ConfigDiffSystem();
			}
			return _instance;
		}
	}

	static bool Enabled
	{
		get { return PlayerPrefs.GetInt("TweakSystemEnabled", 1) != 0; }
	}

	public void SetDifferencesDictionary(Dictionary<string, object> differences)
	{
		// Undone newest first, so each field ends with the value it had before any change.
		for (int i = _changes.Count - 1; i >= 0; i--)
		{
			_changes[i]._Field.SetValue(_changes[i]._Target, _changes[i]._OriginalValue);
		}
		_changes.Clear();

		_differences = differences ?? new Dictionary<string, object>();
		_assets.RemoveAll(asset => asset == null);
		foreach (ConfigDiffObject asset in _assets)
		{
			Apply(asset);
		}
	}

	/// <summary>
	/// Called by each settings asset as it loads.
	/// </summary>
	public void Register(ConfigDiffObject asset)
	{
		if (!_assets.Contains(asset))
		{
			_assets.Add(asset);
			Apply(asset);
		}
	}

	void Apply(ConfigDiffObject asset)
	{
		object tweaks;
		if (Enabled && _differences.TryGetValue(asset.name, out tweaks) && tweaks is Dictionary<string, object>)
		{
			ApplyFields(asset, (Dictionary<string, object>)tweaks);
		}
	}

	void ApplyFields(object target, Dictionary<string, object> tweaks)
	{
		foreach (KeyValuePair<string, object> tweak in tweaks)
		{
			FieldInfo field = FindField(target.GetType(), tweak.Key);
			if (field == null)
			{
				Debug.LogWarning("ConfigDiffSystem: no field " + tweak.Key + " in " + target.GetType().Name);
				continue;
			}

			object current = field.GetValue(target);
			Dictionary<string, object> nested = tweak.Value as Dictionary<string, object>;
			if (nested != null)
			{
				if (current == null || current is UnityEngine.Object)
				{
					continue;
				}
				if (current.GetType().IsValueType)
				{
					// A struct is changed as a copy, then set back whole.
					_changes.Add(new Change { _Target = target, _Field = field, _OriginalValue = field.GetValue(target) });
					ApplyFields(current, nested);
					field.SetValue(target, current);
				}
				else
				{
					ApplyFields(current, nested);
				}
				continue;
			}

			try
			{
				object value = ConvertValue(tweak.Value, field.FieldType);
				_changes.Add(new Change { _Target = target, _Field = field, _OriginalValue = current });
				field.SetValue(target, value);
			}
			catch (Exception ex)
			{
				Debug.LogWarning("ConfigDiffSystem: can't set " + tweak.Key + " to " + tweak.Value + ": " + ex.Message);
			}
		}
	}

	static FieldInfo FindField(Type type, string name)
	{
		for (; type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, FIELDS);
			if (field != null)
			{
				return field;
			}
		}
		return null;
	}

	/// <summary>
	/// Turns a value read from JSON into the field's type: numbers, bools, strings, enums (by name or
	/// number), arrays and lists of those, and types with an implicit conversion from one of them.
	/// </summary>
	static object ConvertValue(object value, Type type)
	{
		if (value == null || type.IsInstanceOfType(value))
		{
			return value;
		}
		if (type.IsEnum)
		{
			return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
		}
		if (type.IsPrimitive || type == typeof(string))
		{
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		IList items = value as IList;
		if (items != null && type.IsArray)
		{
			Array array = Array.CreateInstance(type.GetElementType(), items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				array.SetValue(ConvertValue(items[i], type.GetElementType()), i);
			}
			return array;
		}
		if (items != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			IList list = (IList)Activator.CreateInstance(type);
			foreach (object item in items)
			{
				list.Add(ConvertValue(item, type.GetGenericArguments()[0]));
			}
			return list;
		}

		foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
		{
			if (method.Name == "op_Implicit" && method.ReturnType == type)
			{
				Type from = method.GetParameters()[0].ParameterType;
				if (from.IsPrimitive || from == typeof(string))
				{
					return method.Invoke(null, new object[] { Convert.ChangeType(value, from, CultureInfo.InvariantCulture) });
				}
			}
		}
		throw new InvalidCastException("no conversion to " + type.Name);
	}
}
