/*
 * Freezes an animation clip at a fixed time. It plays the clip, seeks it to _Time, then sets its
 * speed to zero.
 */
using UnityEngine;

public class SetAnimationToTime : EventReceiver 
{
	public Animation _AnimationObject;
	public AnimationClip _Clip;
	
	public float _Time = 0f;
	
	public override void Trigger()
	{
		_AnimationObject.Play(_Clip.name);
		_AnimationObject[_Clip.name].time = _Time;
		_AnimationObject[_Clip.name].speed = 0f;
	}
}
