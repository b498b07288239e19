/*
 * Stops the assigned timeline on trigger, doing nothing when none is set.
 */
using UnityEngine;

public class StopTimeline : EventReceiver
{
	public Timeline timeline;
	
	public override void Trigger()
	{
		if(timeline != null)
		{
			timeline.Stop();
		}
	}	
}
