/*
 * Bool debug variable: reading Value returns false, and assigning to it has no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class BoolDebugVariable : DebugVariable
{
    public bool Value
    {
        get
        {
            return false;
        }
        set
        {
        }
    }
}
