/*
 * Posts a Fabric event to play a sound. When their flags are on, it first posts volume and pitch
 * overrides for the same event. It does nothing when no Fabric EventManager instance exists.
 */
using UnityEngine;


///
/// Sets param and trigger sound
/// 

public class PlayFabricSound : EventReceiver 
{
	[FabricEventAttribute]
    public string eventString;
	
	// Volume
	public bool _OverrideVolume = true;
	public float _Volume = 1f;
	
	// Pitch
	public bool _OverridePitch = true;
	/// <summary>
	/// The pitch value is hidden from the inspector but is still posted whenever _OverridePitch is
	/// true.
	/// </summary>
	[HideInInspector]
	public float _Pitch = 1f;
	
	public override void Trigger()
	{	
		if(!Fabric.EventManager.Instance)
		{
			return;	
		}
		
		// Overrides
		if(_OverrideVolume)
		{
			Fabric.EventManager.Instance.PostEvent(eventString, Fabric.EventAction.SetVolume, _Volume);
		}
		
		if(_OverridePitch)
		{
			Fabric.EventManager.Instance.PostEvent(eventString, Fabric.EventAction.SetPitch, _Pitch);
		}
		
		// PlaySound is posted after the overrides, so they reach Fabric ahead of it.
		Fabric.EventManager.Instance.PostEvent(eventString, Fabric.EventAction.PlaySound);
	}
}
