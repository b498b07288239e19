/*
 * Int debug variable whose read-only Value always returns 0.
 */
using System;
using UnityEngine;


[Serializable]
public class IntDebugVariable : DebugVariable
{
    public int Value
    {
        get
        {
            return 0;
        }
    }
}
