/*
 * Fires this trigger's event while the component or its object is being destroyed.
 */
using UnityEngine;

public class OnDestroyTrigger : EventTrigger 
{
    void OnDestroy()
    {
        TriggerEvent();
    }
	
}
