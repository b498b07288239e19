/*
 * Fires the event each time the component is enabled, but skips the very first enable unless
 * firstStart is set.
 */
using UnityEngine;

public class OnEnableTrigger : EventTrigger 
{
	public bool firstStart = false;
	bool started = false;
	
	// Use this for initialization
	void OnEnable() 
	{
		if(started || firstStart)
		{
			TriggerEvent();
		}
		else
		{
			started = true;
		}
	}
}
