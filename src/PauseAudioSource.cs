using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marks the point where a clip's audio source stops, and records how long it stays stopped so a
/// later PlayAudioSource can resume further in.
/// </summary>
public class PauseAudioSource : EventReceiver 
{
	public AudioSource audioSource;
	public AudioClip clip;
	
	PauseAudioSource previousPause = null;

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
					previousPause = pause;
					break;
				}
			}
		}
	}
	
	public override void Trigger()
	{
		audioSource.Stop();
	}
	
	// Return the length of time this source has been paused in seconds
	public float GetPauseTime()
	{
		TimelineEffect timelineEffect = TimelineEffect.GetTimelineEffect(transform);
		if(timelineEffect != null)
		{
			// The whole span of this timeline effect counts as paused time.
			float pauseTotalSec = timelineEffect.duration;
			
			if(previousPause != null)
			{
				// Adds up recursively along the chain of earlier pauses, so two pauses of 2 and 3
				// seconds give 5.
				pauseTotalSec += previousPause.GetPauseTime();
			}
			
			return pauseTotalSec;	
		}
		
		return 0f;
	}
}
