/*
 * Plays a timeline picked at random from the configured array. With noRepeat, each played timeline
 * is removed from a working list, and the list is refilled from the array once it is empty. The
 * debug options force a fixed index and skip the removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayRandomTimeline : EventReceiver 
{
	public Timeline[] timelines;
	
	public bool playFromStart;
	
	public bool noRepeat = true;
	
	public bool debugSpecificTimeline;
	public int debugTimelineIndex;
	
	List<Timeline> timelineList = new List<Timeline>();
	
	public override void Trigger()
	{
		if(timelines.Length == 0)
		{
			return;
		}
		
		if(timelineList.Count == 0)
		{
			timelineList = new List<Timeline>(timelines);
		}
		
		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
		// Count-1.
		int index = Random.Range(0, timelineList.Count);
		
		if(debugSpecificTimeline)
		{
			index = debugTimelineIndex;
		}
		
		Timeline timeline = timelineList[index];
		
		if(timeline != null)
		{
			timeline.Play(playFromStart);	
			
			if(noRepeat && !debugSpecificTimeline)
			{
				timelineList.Remove(timeline);	
			}
		}
		
	}	
}
