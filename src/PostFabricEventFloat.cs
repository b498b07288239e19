/*
 * Posts the chosen Fabric action, with a float parameter, for the named event on each trigger.
 */
using UnityEngine;

public class PostFabricEventFloat : EventReceiver 
{
	public string eventString;
	public Fabric.EventAction fabricEvent;
	public float parameter;
	
	public override void Trigger()
	{
		Fabric.EventManager.Instance.PostEvent(eventString, fabricEvent, parameter);
	}	
}
