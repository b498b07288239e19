/*
 * Lets an event receiver start a round: the StartRound event calls the round controller's
 * StartRound.
 */
using UnityEngine;

public class RoundControllerEvents : EventReceiver
{
	public enum EventType
	{
		StartRound
	}

	public EventType _EventType;

	public override void Trigger()
	{
		switch(_EventType)
		{
			case EventType.StartRound:
				SceneSingleton<RoundController>.Instance.StartRound();
				break;
		}
	}
}
