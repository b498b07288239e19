/*
 * Property attribute carrying an optional label override and a flag for whether its display can be
 * toggled.
 */
using UnityEngine;

public class FrontendScreenKey : PropertyAttribute
{
	public FrontendScreenKey(string labelOverride = null, bool canToggleDisplay = false)
	{
		LabelOverride = labelOverride;
		CanToggleDisplay = canToggleDisplay;
	}

	public string LabelOverride { get; private set; }
	public bool CanToggleDisplay { get; private set; }
}
