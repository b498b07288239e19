/*
 * Posts a Fabric SetDSPParameter action for the named event, using the stored parameter data,
 * which is hidden from the default inspector.
 */
using UnityEngine;

public class SetFabricDSP : EventReceiver 
{
	public string eventName = string.Empty;
	
	[HideInInspector]
	public Fabric.DSPParameterData dspParameter = new Fabric.DSPParameterData();

	public override void Trigger()
	{
		Fabric.EventManager.Instance.PostEvent(eventName, Fabric.EventAction.SetDSPParameter, dspParameter);
	}
}
