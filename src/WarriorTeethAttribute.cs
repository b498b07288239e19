using UnityEngine;

/// <summary>
/// Marks a string field for the teeth-set picker in the inspector.
/// </summary>
public class WarriorTeethAttribute : PropertyAttribute 
{
}
