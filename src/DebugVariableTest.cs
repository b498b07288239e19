/*
 * A test MonoBehaviour that logs one variable of each debug variable type once, in Start. Its
 * Debug.Log calls resolve to the global Debug class, whose Log body is empty.
 */
using UnityEngine;

public class DebugVariableTest : MonoBehaviour
{
    /// <summary>
    /// The attribute records AttributeTargets, and Start reads Value with that same type argument.
    /// </summary>
    [EnumDebugVariable(typeof(System.AttributeTargets))]
    public EnumDebugVariable _Enum;

    public FloatDebugVariable _Float;
    public IntDebugVariable _Int;
    public BoolDebugVariable _Bool;
    public StringDebugVariable _String;

    private void Start()
    {
        Debug.Log("Enum:" + _Enum.Value<System.AttributeTargets>());
        Debug.Log("Int:" + _Int.Value);
        Debug.Log("Float:" + _Float.Value);
        Debug.Log("Bool:" + _Bool.Value);
        Debug.Log("String:" + _String.Value);
    }

    private void Update()
    {
    }
}
