/*
 * Trigger calls Pause or Resume on the PauseScreen singleton according to the _EventType set on
 * this component.
 */
using UnityEngine;


public class PauseScreenEvents : EventReceiver
{
	public enum EventType
	{
		Pause,
		Resume
	}
	
	public EventType _EventType;
	
	public override void Trigger()
	{
		switch(_EventType)
		{
		case(EventType.Pause):
			PauseScreen.Instance.Pause();
			break;
		case(EventType.Resume):
			PauseScreen.Instance.Resume();
			break;
		}
	}
}
