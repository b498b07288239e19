/*
 * Plays the base Fabric sound, but first, for the right side, rewrites "_left" to "_right" in the
 * stored event name.
 */
using UnityEngine;

public class PlayTrainingFabricSound : PlayFabricSound 
{
	public enum Side
	{
		Left,
		Right
	};
	
	public Side _Side = Side.Left;
	
	public override void Trigger()
	{
		if(_Side == Side.Right)
		{
			eventString = eventString.Replace("_left", "_right");	
		}
		
		base.Trigger();
	}
}
