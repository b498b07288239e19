/*
 * Pauses or resumes game time on trigger by setting Time.timeScale to 0 or 1. Resume always sets
 * 1, not any earlier scale.
 */
using UnityEngine;

public class PauseTime : EventReceiver
{
	public enum Pause
	{
		Pause,
		Resume
	};
	
	public Pause _Action;
	
	public override void Trigger()
	{
		switch(_Action)
		{
			case Pause.Pause:
			{
				Time.timeScale = 0f;
				
				break;
			}
			
			case Pause.Resume:
			{
				Time.timeScale = 1f;
				
				break;
			}
		}
		
	}
}
