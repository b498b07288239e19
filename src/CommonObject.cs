using UnityEngine;

/// <summary>
/// Marker for a shared scene object that other scripts point at.
/// </summary>
public class CommonObject : MonoBehaviour
{
}
