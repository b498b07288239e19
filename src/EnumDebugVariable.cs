/*
 * Attribute that stores an enum Type for a field. Also defines an enum debug variable whose
 * generic Value returns default(T) for every T.
 */
using System;
using UnityEngine;

public class EnumDebugVariableAttribute : System.Attribute

{
    public System.Type _EnumType;
    public EnumDebugVariableAttribute(System.Type enumType)
    {
        _EnumType = enumType;
    }
}

[Serializable]
public class EnumDebugVariable : DebugVariable
{
    public T Value<T>()
    {
        return default(T);
    }
}
