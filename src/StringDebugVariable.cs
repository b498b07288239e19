/*
 * String debug variable whose read-only Value always returns an empty string.
 */
using System;
using UnityEngine;

[Serializable]
public class StringDebugVariable : DebugVariable
{
    public string Value
    {
        get
        {
            return string.Empty;
        }
    }
}
