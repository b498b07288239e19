/*
 * Forwards UI events to the army screen. ResetWarrior, UseWarrior and Share call the matching
 * methods. Initialise, Previous and Next do nothing.
 */
using UnityEngine;

public class ArmyScreenEvents : EventReceiver
{
	public enum EventType
	{
		Initialise,
		Previous,
		Next,
		UseWarrior,
		ResetWarrior,
		Share
	}

	public ArmyScreenEvents.EventType _EventType;

	public override void Trigger()
	{
		switch (this._EventType)
		{
		case ArmyScreenEvents.EventType.Initialise:
			break;
		default:
			// Only the three handled types reach this inner switch, because Initialise, Previous
			// and Next are caught by the outer cases.
			switch (this._EventType)
			{
			case ArmyScreenEvents.EventType.ResetWarrior:
				SceneSingleton<ArmyScreen>.Instance.ResetWarrior();
				break;
			case ArmyScreenEvents.EventType.UseWarrior:
				SceneSingleton<ArmyScreen>.Instance.UseWarrrior();
				break;
			case ArmyScreenEvents.EventType.Share:
				SceneSingleton<ArmyScreen>.Instance.Share();
				break;
			}
			break;
		case ArmyScreenEvents.EventType.Previous:
		case ArmyScreenEvents.EventType.Next:
			break;
		}
	}
}
