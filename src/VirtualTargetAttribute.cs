using UnityEngine;

/// <summary>
/// Marks a string field that names an entry of the scene's TL_VirtualTargetList.
/// </summary>
public class VirtualTargetAttribute : PropertyAttribute
{
}
