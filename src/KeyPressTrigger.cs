using UnityEngine;

/// <summary>
/// Fires once the keys have been pressed in the order given, or, when inverse is set, on a keyboard
/// press of any key not in the list.
/// </summary>
public class KeyPressTrigger : EventTrigger 
{
	// If you hold the first key and press the second key
	// Eg if keys = new KeyCode[] {KeyCode.LeftControl, KeyCode.A}
	// Then pressing A while holding down Control will trigger
	public KeyCode[] keys;
	public bool AllowRetrigger = false;
	
	public bool inverse = false;
	
	// Keyboard qualifiers
	// When set, that shift key has to be held for a key press to count
	public bool leftShift = false; 
	public bool rightShift = false;
	
	/// <summary>
	/// Index of the next key in the sequence that has to be pressed.
	/// </summary>
	int currentKey = 0;
	
	bool inverseTriggered = false;

	// Update is called once per frame
	void Update () 
	{
		if(inverse)
		{
			// Check if any keyboard key is anydown and if it's ANY of them return true
			bool listedKeyDown = false;
			
			for(int i = 0; i < keys.Length; i++)
			{
				if(Input.GetKeyDown(keys[i]))
				{
					listedKeyDown = true;
				}
			}
			
			// Any listed key pressed this frame stops the inverse trigger from firing.
			if(AnyKeyboardKeyDown() && !listedKeyDown)
			{
				if(!inverseTriggered)
				{
					TriggerEvent();
					
					if(!AllowRetrigger)
					{
						inverseTriggered = true;
					}
				}
			}
		}
		else
		{
			// Once the sequence is complete and retriggering is off, no further input is checked.
			if(currentKey != keys.Length)
			{
				bool shiftWrong = false;
				
				
				// A required shift key that is not held makes this frame's press not count.
				if((leftShift && !Input.GetKey(KeyCode.LeftShift)) || (rightShift && !Input.GetKey(KeyCode.RightShift)))
				{
					shiftWrong = true;
				}
				
				// A press of the wrong key does not reset progress through the sequence.
				if(Input.GetKeyDown(keys[currentKey]) && !shiftWrong)
				{
					currentKey ++;
					if(currentKey == keys.Length)
					{
						TriggerEvent();
						
						if(AllowRetrigger)
						{
							currentKey = 0;
						}
					}
				}
			}	
		}
	}

	bool AnyKeyboardKeyDown()
	{
		// Mouse buttons and shift presses are excluded so they do not count as keyboard presses.
		if(Input.anyKeyDown && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1)
			&& !Input.GetMouseButtonDown(2) && !Input.GetMouseButtonDown(3) 
			&& !Input.GetMouseButtonDown(4)&& !Input.GetMouseButtonDown(5)
			&& !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
		{
			return true;
		}
		return false;
	}
}
