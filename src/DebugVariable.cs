/*
 * Abstract serializable base for the debug variable types; it holds only a serialized _editorPref
 * string.
 */
using System;
using UnityEngine;


[System.Serializable]
public abstract class DebugVariable
{
    [SerializeField]
    protected string _editorPref;
}
