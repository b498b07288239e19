/*
 * Logs, then fires this trigger's event when the mouse is pressed over the object's collider.
 */
using UnityEngine;

public class OnClickTrigger : EventTrigger 
{

	void OnMouseDown()
	{
		Debug.Log("Clicked");
		TriggerEvent();
	}
}
