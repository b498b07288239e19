/*
 * Event receiver that, when triggered with OpenDoor selected, runs the gacha screen's door-opening
 * summon.
 */
using UnityEngine;

public class GachaScreenEvents : EventReceiver
{
	public enum EventType
	{
		OpenDoor
	}

	public EventType _EventType;

	public override void Trigger()
	{
		switch (_EventType)
		{
			case EventType.OpenDoor:
				SceneSingleton<GachaScreen>.Instance.OpenDoor();
				break;
		}
	}
}
