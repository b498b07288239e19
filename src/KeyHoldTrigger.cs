using UnityEngine;

public class KeyHoldTrigger : EventTrigger 
{
	public KeyCode key;

	// Update is called once per frame
	void Update () 
	{
		// Fires on every frame the key is held down.
		if(Input.GetKey(key))
		{
			TriggerEvent();
			
		}
	}
}
