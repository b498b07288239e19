/*
 * Sets the background colour of the main camera whenever this receiver is triggered.
 */
using UnityEngine;

public class SetCameraBackgroundColour : EventReceiver 
{
	public Color _Colour;
	
	public override void Trigger()
	{
		Camera.main.backgroundColor = _Colour;
	}
}
