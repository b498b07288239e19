/*
 * Maps an event type chosen in the inspector to an action; ShowVideo starts the reward-video flow.
 */
using UnityEngine;

public class FyberManagerEvents : EventReceiver 
{
	public enum EventType
	{
		ShowVideo,
	}
	public EventType	_Type;

	public override void Trigger()
	{
		switch (_Type)
		{
		case EventType.ShowVideo:
			SceneSingleton< FyberManager >.Instance.ShowVideo();
			break;
		}
	}
}
