/*
 * JsonFx converters that turn Unity value types and obscured values into dictionaries of short
 * keys, or plain values, and back. CanConvert picks the types each converter handles; the object
 * ReadJson overload forwards a dictionary to the keyed overload and returns anything else
 * unchanged, and WriteJson builds the matching output. Every key a read needs must be present, or
 * the dictionary indexer throws KeyNotFoundException; a type outside a converter's list throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Round-trips an animation Keyframe through the keys time, value, in, out and mode.
/// </summary>
public class KeyframeConverter : JsonFx.Json.JsonConverter
{
	public override bool CanConvert (Type type)
	{
		return type == typeof(Keyframe);
	}

	/// <summary>
	/// Dictionaries go to the keyed overload; any other value, null included, is returned as it is.
	/// </summary>
	public override System.Object ReadJson (Type type, System.Object value)
	{
		if (value is Dictionary< string, System.Object >)
		{
			return ReadJson(type, (Dictionary< string, System.Object >)value);
		}
		return value;
	}

	public override System.Object ReadJson (Type objectType, Dictionary<string, object> values)
	{
		// The initializer overwrites the (0, 0) constructor values; mode passes through CastFloat
		// and is then truncated to int, so a stored 1 comes back as tangent mode 1.
		return new Keyframe(0, 0) {
			time 		= CastFloat( values[ "time" ] ),
			value 		= CastFloat( values[ "value" ] ),
			inTangent	= CastFloat( values[ "in" ] ),
			outTangent	= CastFloat( values[ "out" ] ),
			tangentMode	= (int)CastFloat( values[ "mode" ] )
		};
	}

	public override object WriteJson (Type type, System.Object value)
	{
		Keyframe keyframe = (Keyframe)value;

		return new Dictionary< string, System.Object >() {
			{ "time", keyframe.time },
			{ "value", keyframe.value },
			{ "in", keyframe.inTangent },
			{ "out", keyframe.outTangent },
			{ "mode", keyframe.tangentMode }
		};
	}
}

/// <summary>
/// Stores Bounds as center (cx, cy, cz) and half-size extents (ex, ey, ez) rather than full size,
/// so a box 4 units wide is written with ex = 2.
/// </summary>
public class BoundsConverter : JsonFx.Json.JsonConverter
{
	public override bool CanConvert (Type type)
	{
		return type == typeof(Bounds);
	}

	public override System.Object ReadJson (Type objectType, Dictionary<string, object> values)
	{
		// Each of the six components is read by its own key, so all six must be present for the
		// read to succeed.
		return new Bounds() {
			center = new Vector3(
				CastFloat(values[ "cx" ]),
		    	CastFloat(values[ "cy" ]),
				CastFloat(values[ "cz" ])
			),
			extents = new Vector3(
				CastFloat(values[ "ex" ]),
		    	CastFloat(values[ "ey" ]),
				CastFloat(values[ "ez" ])
			)
		};
	}

	public override object WriteJson (Type type, System.Object value)
	{
		Bounds bounds = (Bounds)value;

		return new Dictionary< string, System.Object >() {
			{ "cx", bounds.center.x },
			{ "cy", bounds.center.y },
			{ "cz", bounds.center.z },
			{ "ex", bounds.extents.x },
			{ "ey", bounds.extents.y },
			{ "ez", bounds.extents.z }
		};
	}

	public override System.Object ReadJson (Type type, System.Object value)
	{
		if (value is Dictionary< string, System.Object >)
		{
			return ReadJson(type, (Dictionary< string, System.Object >)value);
		}
		return value;
	}
}

/// <summary>
/// Handles the anti-cheat ObscuredInt, ObscuredFloat and ObscuredString wrappers.
/// </summary>
public class ObscuredConverter : JsonFx.Json.JsonConverter
{
	public override bool CanConvert (Type type)
	{
		return type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)
				|| type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)
				|| type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredString);
	}

	/// <summary>
	/// Expects the wrapped value under the key "value"; the string branch casts directly, so a
	/// value that is not a string throws InvalidCastException.
	/// </summary>
	public override System.Object ReadJson (Type type, Dictionary<string, object> values)
	{
		if (type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt))
		{
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)CastInt( values[ "value" ] );
		}
		else if (type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat))
		{
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)CastFloat( values[ "value" ] );
		}
		else if (type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredString))
		{
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)(string)values[ "value" ];
		}
		else
		{
			throw new NotImplementedException("Can only read Obscured int, float, string. Not objects of type " + type);
		}
	}

	public override System.Object ReadJson (Type type, System.Object value)
	{
		if (value is Dictionary< string, System.Object >)
		{
			return ReadJson(type, (Dictionary< string, System.Object >)value);
		}
		return value;
	}

	/// <summary>
	/// Writes the plain value itself, not a dictionary: each branch turns the stored encrypted form
	/// back into its plain int, float or string. A non-dictionary value reaching the object
	/// ReadJson is returned unchanged.
	/// </summary>
	public override object WriteJson (Type type, System.Object value)
	{
		if (type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt))
		{
			return CodeStage.AntiCheat.ObscuredTypes.ObscuredInt.Decrypt(((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)value).GetEncrypted());
		}
		else if (type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat))
		{
			return CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat.Decrypt(((CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value).GetEncrypted());
		}
		else if (type == typeof(CodeStage.AntiCheat.ObscuredTypes.ObscuredString))
		{
			return CodeStage.AntiCheat.ObscuredTypes.ObscuredString.EncryptDecrypt(((CodeStage.AntiCheat.ObscuredTypes.ObscuredString)value).GetEncrypted());
		}
		else
		{
			throw new NotImplementedException("Can only read Obscured int, float, string. Not objects of type " + type);
		}
	}
}

/// <summary>
/// Stores a LayerMask's bit mask under the key "value".
/// </summary>
public class LayerMaskConverter : JsonFx.Json.JsonConverter
{
	public override bool CanConvert (Type type)
	{
		return type == typeof(LayerMask);
	}

	public override System.Object ReadJson (Type type, Dictionary<string, object> values)
	{
		// Unboxes straight to int, so the stored value must be boxed as an int; a boxed long or
		// double throws InvalidCastException.
		return (LayerMask)(int)values[ "value" ];
	}

	public override object WriteJson (Type type, System.Object value)
	{
		return new Dictionary< string, System.Object >() {
			{ "value", ((LayerMask)value).value }
		};
	}

	public override System.Object ReadJson (Type type, System.Object value)
	{
		if (value is Dictionary< string, System.Object >)
		{
			return ReadJson(type, (Dictionary< string, System.Object >)value);
		}
		return value;
	}
}

/// <summary>
/// Handles Vector2, Vector3 and Vector4 with one key per component: x, y, z and w.
/// </summary>
public class VectorConverter : JsonFx.Json.JsonConverter
{
	public override bool CanConvert (Type type)
	{
		return type == typeof(Vector2)
			|| type == typeof(Vector3)
			|| type == typeof(Vector4);
	}


	public override System.Object ReadJson (Type type, System.Object value)
	{
		if (value is Dictionary< string, System.Object >)
		{
			return ReadJson(type, (Dictionary< string, System.Object >)value);
		}
		return value;
	}

	/// <summary>
	/// The requested type decides how many keys are read: Vector2 reads only x and y and ignores
	/// any extras, while a missing needed key throws.
	/// </summary>
	public override System.Object ReadJson (Type type, Dictionary<string, object> values)
	{
		if (type == typeof(Vector2))
		{
			return new Vector2(CastFloat( values[ "x" ] ), CastFloat( values[ "y" ] ) );
		}
		else if (type == typeof(Vector3))
		{
			return new Vector3(CastFloat( values[ "x" ] ), CastFloat( values[ "y" ] ), CastFloat( values[ "z" ] ) );
		}
		else if (type == typeof(Vector4))
		{
			return new Vector4(CastFloat( values[ "x" ] ), CastFloat( values[ "y" ] ), CastFloat( values[ "z" ] ), CastFloat( values[ "w" ] ) );
		}
		else
		{
			throw new NotImplementedException("Can only read Vector2,3,4. Not objects of type " + type);
		}
	}

	/// <summary>
	/// Writes only the components of the given type, so a Vector3 yields three entries and reads
	/// back as the same type.
	/// </summary>
	public override object WriteJson (Type type, System.Object value)
	{
		if (type == typeof(Vector2))
		{
			Vector2 actual = (Vector2)value;
			return new Dictionary< string, System.Object >() {
				{ "x", actual.x },
				{ "y", actual.y }
			};
		}
		else if (type == typeof(Vector3))
		{
			Vector3 actual = (Vector3)value;
			return new Dictionary< string, System.Object >() {
				{ "x", actual.x },
				{ "y", actual.y },
				{ "z", actual.z }
			};
		}
		else if (type == typeof(Vector4))
		{
			Vector4 actual = (Vector4)value;
			return new Dictionary< string, System.Object >() {
				{ "x", actual.x },
				{ "y", actual.y },
				{ "z", actual.z },
				{ "w", actual.w }
			};
		}
		else
		{
			throw new NotImplementedException("Can only write Vector2,3,4. Not objects of type " + type);
		}
	}
}
