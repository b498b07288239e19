/*
 * Forwards UI events to the tutorial controller. It either marks the chosen section as seen and
 * saves, or turns on tutorial fight input.
 */
using UnityEngine;

public class TutorialControllerEvents : EventReceiver
{
	public enum EventType
	{
		SeenTutorial,
		AllowInput
	}

	public TutorialControllerEvents.EventType _EventType;

	public TutorialSection _TutorialSection;

	public override void Trigger()
	{
		switch (this._EventType)
		{
		case TutorialControllerEvents.EventType.SeenTutorial:
			SceneSingleton<TutorialController>.Instance.TutorialSectionSeen(this._TutorialSection);
			break;
		case TutorialControllerEvents.EventType.AllowInput:
			SceneSingleton<TutorialController>.Instance.AllowInput = true;
			break;
		}
	}
}
