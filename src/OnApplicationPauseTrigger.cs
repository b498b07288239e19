using UnityEngine;
using System.Collections;

public class OnApplicationPauseTrigger : EventTrigger 
{
	public bool _Paused = false;
		
	/// <summary>
	/// Unity can run OnApplicationPause as a coroutine, which allows it to wait a frame.
	/// </summary>
	private IEnumerator OnApplicationPause(bool paused)
	{
		// Wait a frame before reacting to a pause or resume
		yield return 0;
		
		// Fires only on the transition that matches _Paused: pausing when it is true, resuming
		// when it is false.
		if(paused == _Paused)
		{
			TriggerEvent();
		}
	}
}
