/*
 * Forwards the Refresh event to the scene's army overview screen.
 */
using UnityEngine;

public class ArmyOverviewScreenEvents : EventReceiver
{
	public enum EventType
	{
		Refresh
	}

	public ArmyOverviewScreenEvents.EventType _EventType;

	public override void Trigger()
	{
		if (this._EventType == ArmyOverviewScreenEvents.EventType.Refresh)
		{
			SceneSingleton<ArmyOverviewScreen>.Instance.Refresh();
		}
	}
}
