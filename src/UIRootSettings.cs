using UnityEngine;

/// <summary>
/// Asset holding NGUI root scaling choices.
/// </summary>
public class UIRootSettings : ScriptableObject
{
	public bool _automatic = true;
	public int _manualHeight = 800;
	
	// Note that these are ignored if _automatic = false;
	public int _minimumHeight = 320;
	/// <summary>
	/// Heights are in pixels; the minimum must not exceed the maximum.
	/// </summary>
	public int _maximumHeight = 1080;
}
