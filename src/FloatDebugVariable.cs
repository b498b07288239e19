/*
 * Float debug variable whose read-only Value always returns 0.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatDebugVariable : DebugVariable
{
    public float Value
    {
        get
        {
            return 0.0f;
        }
    }
}
