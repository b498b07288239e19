/*
 * Replaces the trigger's behaviour so that it plays the Timeline on the same object, if one
 * exists.
 */
using UnityEngine;

public class TimelineTrigger : EventTrigger 
{
	public override void TriggerEvent()
	{
		Timeline timeline = (Timeline)GetComponent(typeof(Timeline));
		if(timeline != null)
		{
			timeline.Play();	
		}
	}
}
