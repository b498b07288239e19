/*
 * Posts a Fabric ResetSequence action for the named event when triggered.
 */
using UnityEngine;

public class ResetFabricSequence : EventReceiver 
{
	public string eventString;
	
	public override void Trigger()
	{
		Fabric.EventManager.Instance.PostEvent(eventString, Fabric.EventAction.ResetSequence);
	}	
}
