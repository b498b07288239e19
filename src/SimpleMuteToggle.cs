/*
 * Toggles the global listener volume between 1 and 0 on each trigger. The value is stored in
 * PlayerPrefs under "Mute", where 1 means sound on, and restored at Start.
 */
using UnityEngine;

public class SimpleMuteToggle : EventReceiver 
{
	int soundOn = 1;
	
	void Start()
	{
		soundOn = PlayerPrefs.GetInt("Mute", 1);
		
		AudioListener.volume = soundOn;
	}
	
	public override void Trigger()
	{
		soundOn = 1 - soundOn;
		
		PlayerPrefs.SetInt("Mute", soundOn);
		
		AudioListener.volume = soundOn;
	}
}
