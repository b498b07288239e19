/*
 * When triggered, starts the helper's gold count-up over this object's timeline effect duration.
 */
using UnityEngine;

public class CountUpGold : EventReceiver
{
	public CountUpGoldHelper _CountUpGoldHelper;

	public override void Trigger()
	{
		_CountUpGoldHelper.StartTransition(GetComponent<TimelineEffect>().duration);
	}
}
