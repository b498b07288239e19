using UnityEngine;

/// <summary>
/// A component that tags its GameObject with a MaterialType value set in the inspector.
/// </summary>
public class WarriorMaterialSwap : MonoBehaviour 
{
	public MaterialType _MaterialType;
}
