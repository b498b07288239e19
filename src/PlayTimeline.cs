/*
 * Plays or resumes a timeline when triggered. If no reference is set, it finds the timeline by
 * scene path, at Awake and again at trigger time. The resume option takes precedence over
 * playFromStart.
 */
using UnityEngine;

public class PlayTimeline : EventReceiver 
{
	public Timeline timeline;
	public string timelinePath;	// For if we get despawned
	
	public bool playFromStart;
	public bool resume;
	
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
			if(resume)
			{
				timeline.Resume();	
			}
			else
			{
				if(playFromStart)
				{
					// Stop runs before Play here, so playFromStart resets the timeline ahead of
					// playing it.
					timeline.Stop();			
				}
				
				timeline.Play();	
			}
		}
	}
}
