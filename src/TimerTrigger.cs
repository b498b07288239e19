/*
 * Fires once after the component has been enabled for longer than timeBeforeTrigger of scaled game
 * time. Re-enabling restarts the count.
 */
using UnityEngine;

public class TimerTrigger : EventTrigger
{
	float timer = 0.0f;
	bool triggered = false;
	
	public float timeBeforeTrigger = 1.0f;
	
	void OnEnable()
	{
		timer = 0f;
		triggered = false;	
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		if(timer > timeBeforeTrigger && !triggered)
		{
			TriggerEvent();
			triggered = true;
		}
	}
}
