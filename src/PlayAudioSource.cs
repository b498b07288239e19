using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a clip from the position it would have reached, allowing for earlier PauseAudioSource
/// effects on the same clip.
/// </summary>
public class PlayAudioSource : EventReceiver 
{
	public AudioSource audioSource;
	public AudioClip clip;
	
	PauseAudioSource pauseAudioEvent = null;
	
	// Called from code on the timeline at the start to setup variables
	// Does a search to see if there was a previous PauseAudioSource on the same object
	// So we can work out how far into the AudioSource we are
	void TimelineStart(List<GotoTimeHelper> sortedTimelineEffects)
	{
		TimelineEffect currentEffect = TimelineEffect.GetTimelineEffect(transform);
		
		int currentSortedIndex = 0;
		
		// Find marker in new sorted system
		for(currentSortedIndex = 0; currentSortedIndex < sortedTimelineEffects.Count; currentSortedIndex++)
		{
			if(sortedTimelineEffects[currentSortedIndex].timelineEffect == currentEffect)
			{
				break;
			}
		}
		
		// Loop backwards in time till we find a matching Pause
		for(int i=currentSortedIndex-1; i>=0; i--)
		{
			PauseAudioSource pause = sortedTimelineEffects[i].timelineEffect.GetComponentInChildren<PauseAudioSource>();
			if(pause != null)
			{
				if(pause.clip == this.clip)
				{
					pauseAudioEvent = pause;
					break;
				}
			}
		}
	}
	
	public override void Trigger()
	{	
		if(clip != null)
		{
			audioSource.clip = clip;	
		}
		
		TimelineEffect timelineEffect = TimelineEffect.GetTimelineEffect(transform);
		if(timelineEffect != null)
		{
			float pauseTimeSec = 0f;
			
			// Start where the pause timeline effect ended
			if(pauseAudioEvent != null)
			{
				pauseTimeSec = pauseAudioEvent.GetPauseTime();	
			}
			
			// The offset is the paused time plus the time already elapsed inside this effect; with
			// 3 s paused and 1 s elapsed, playback starts at 4 s.
			pauseTimeSec += timelineEffect.GetParentTimeline.currentTime - timelineEffect.start;
			
			// Nothing plays if the offset is past the end of the clip.
			if(pauseTimeSec < audioSource.clip.length)
			{
				audioSource.Play();
				// Time is set after Play so the seek applies to the clip that is now playing.
				audioSource.time = pauseTimeSec;
			}
			
		}
		else
		{
			audioSource.Play();		
		}
	}
}
