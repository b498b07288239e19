/*
 * Pauses a timeline when triggered. If no reference is set, it finds the timeline by scene path,
 * both at Awake and again at trigger time. Setting dontPause makes only the next trigger do
 * nothing, because that call clears the flag.
 */
using UnityEngine;

public class PauseTimeline : EventReceiver 
{
	public Timeline timeline;
	public string timelinePath;	// For if we get despawned
	
	// For resuming after an interupt
	public bool dontPause = false;
	
	// Use this for initialization
	void Awake () 
	{
		if(timeline == null)
		{
			GameObject timelineObject = GameObject.Find(timelinePath);
			if(timelineObject != null)
			{
				timeline = timelineObject.GetComponent<Timeline>();
			}
		}
	}
	
	public override void Trigger()
	{
		if(dontPause)
		{
			dontPause = false;
			return;
		}
		
		// The timeline is looked up again here because it may not have been found at Awake.
		// GameObject.Find only returns active objects.
		if(timeline == null)
		{
			GameObject timelineObject = GameObject.Find(timelinePath);
			if(timelineObject != null)
			{
				timeline = timelineObject.GetComponent<Timeline>();
			}
		}
		
		if(timeline != null)
		{
			timeline.Pause();
		}
	}
}
