using UnityEngine;

public class SimpleMuteToggle : EventReceiver 
{
	/// <summary>
	/// 1 means sound is on and 0 means muted, so the value can be used directly as the listener
	/// volume.
	/// </summary>
	int muted = 1;
	
	void Start()
	{
		muted = PlayerPrefs.GetInt("Mute", 1);
		
		AudioListener.volume = muted;
	}
	
	public override void Trigger()
	{
		// Toggles between 0 and 1, and the result is saved so it persists between runs.
		muted = 1 - muted;
		
		PlayerPrefs.SetInt("Mute", muted);
		
		AudioListener.volume = muted;
	}
}
