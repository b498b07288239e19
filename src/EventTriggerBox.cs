/*
 * Fires the event triggers on its own object when a collider tagged Player enters it. With oneShot
 * set, only the first such entry fires them.
 */
using UnityEngine;

public class EventTriggerBox : MonoBehaviour 
{
	public bool oneShot = false;
	bool hasTriggered = false;
	
	// Use this for initialization
	void Awake () 
	{
	
	}
	
	void OnTriggerEnter (Collider c) 
	{
		if(c.tag == "Player")
		{
			if(!hasTriggered || !oneShot)
			{
				EventTrigger.TriggerEventsOn(gameObject);
                hasTriggered = true;
			}

		}
	}
}
