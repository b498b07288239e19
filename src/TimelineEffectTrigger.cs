using UnityEngine;
using System.Collections.Generic;

///
/// Triggers the 'Start' triggers immediately
/// then triggers the 'Stop' triggers when we're asked to
/// 

public class TimelineEffectTrigger : EventTrigger 
{
	/// <summary>
	/// True once Activate has run, and never cleared.
	/// </summary>
	bool started = false;
	
	/// <summary>
	/// Children named Start... or Stop... are filled in on first Initialise.
	/// </summary>
	List<EventTrigger> start = null;
	List<EventTrigger> stop = null;
	List<EventTrigger> myEvents = null;
	
	void Start()
	{
		Initialise();
	}
	
	public void Initialise()
	{
		if(start == null || stop == null)
		{
			start = new List<EventTrigger>();
			stop = new List<EventTrigger>();
			
			// Find all child event triggers
			EventTrigger[] triggers = gameObject.GetComponentsInChildren<EventTrigger>(true);
			foreach(EventTrigger trigger in triggers)
			{
				// Find immediate children only (one level of depth)
				// No point going any deeper as the children might stop by themselves
				if(trigger.transform.parent != this.transform)
				{
					continue;	
				}
				
				if(trigger.name.StartsWith("Start"))
				{
					start.Add(trigger);
					trigger.Initialise(false);
				}
				else if(trigger.name.StartsWith("Stop"))
				{
					stop.Add(trigger);
					trigger.Initialise(false);
				}
			}
		}
		
		// Includes this component itself, because GetComponents returns every EventTrigger on this
		// object.
		if(myEvents == null)
		{
			myEvents = new List<EventTrigger>();
			
			// Find my own triggers
			EventTrigger[] triggers = gameObject.GetComponents<EventTrigger>();
			foreach(EventTrigger trigger in triggers)
			{
				myEvents.Add(trigger);
				trigger.Initialise(false);
			}
		}
	}
	
	public void Activate()
	{
		// Activate may run before Start, so initialisation is repeated here; it does nothing once
		// the lists exist.
		Initialise();
		
		// Start children fire first, then the triggers on this object.
		TriggerEvents(start);
		
		started = true;
		
		TriggerEvents(myEvents);
	}
	
	public void Deactivate()
	{		
		// Only do stop triggers if we started them!
		// If we triggered this effect at point 50,
		// then rewound before the start of the effect
		// then the deactivate would be called with Started still true
		// however we don't 'own' the start effects as Timeline.Evaluate ensures we're no longer active until
		// at point 50
		if(started)
		{
			TriggerEvents(stop);
		}
	}
	
	void TriggerEvents(List<EventTrigger> triggers)
	{
		foreach(EventTrigger trigger in triggers)
		{
			// Skips triggers that have been destroyed since the lists were built.
			if(trigger != null)
			{
				trigger.TriggerEvent();
			}
		}
	}
}
