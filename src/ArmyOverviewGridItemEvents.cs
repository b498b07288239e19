/*
 * Forwards a UI event to its grid item. WarriorPressed is the only event type.
 */
using UnityEngine;

public class ArmyOverviewGridItemEvents : EventReceiver
{
	public enum EventType
	{
		WarriorPressed
	}

	public ArmyOverviewGridItem _GridItem;

	public ArmyOverviewGridItemEvents.EventType _EventType;

	public override void Trigger()
	{
		if (this._EventType == ArmyOverviewGridItemEvents.EventType.WarriorPressed)
		{
			this._GridItem.WarriorPressed();
		}
	}
}
