/*
 * Property attribute that stores an enum Type and a foldout flag, off by default.
 */
using UnityEngine;
using System;

public class EnumArrayAttribute : PropertyAttribute {
	public Type _enum;
	public bool _foldout;
	
	public EnumArrayAttribute(Type inEnum, bool foldout = false) {
		_enum = inEnum;
		_foldout = foldout;
	}
}
