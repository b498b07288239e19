/*
 * Fires the event triggers on its own object whenever any collision begins. With oneShot set, only
 * the first collision fires them.
 */
using UnityEngine;

public class EventTriggerCollision : MonoBehaviour 
{
	public bool oneShot = false;
	bool hasTriggered = false;
	
	// Use this for initialization
	void Awake () 
	{
	
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		if(!oneShot || !hasTriggered)
		{
			EventTrigger.TriggerEventsOn(gameObject);
			hasTriggered = true;
		}
	}
}
