/*
 * Posts the chosen Fabric action, with a string parameter, for the named event on each trigger.
 */
using UnityEngine;

public class PostFabricEventString : EventReceiver 
{
	public string eventString;
	public Fabric.EventAction fabricEvent;
	public string parameter;
	
	
	public override void Trigger()
	{
		Fabric.EventManager.Instance.PostEvent(eventString, fabricEvent, parameter);
	}	
}
