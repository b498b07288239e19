/*
 * Plays or cross-fades a clip, then sets its playback speed. When the clip sits under a timeline
 * effect, it is first seeked to how far the parent timeline has run past the effect's start.
 */
using UnityEngine;

public class PlayAnimation : EventReceiver 
{
	public Animation animationObject;
	public AnimationClip clip;
	
	public float blendTime = 0f;
	public float speed = 1f;
	
	public override void Trigger()
	{
		if(blendTime > 0f)
		{
			animationObject.CrossFade(clip.name, blendTime);
		}
		else
		{
			animationObject.Play(clip.name);
		}
		
		TimelineEffect timelineEffect = TimelineEffect.GetTimelineEffect(transform);
		if(timelineEffect != null)
		{
			// For example, with the timeline at 5.5 and the effect starting at 4, the clip starts
			// 1.5 seconds in.
			animationObject[clip.name].time = timelineEffect.GetParentTimeline.currentTime - timelineEffect.start;
		}
		
		animationObject[clip.name].speed = speed;
	}
}
