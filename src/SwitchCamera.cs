/*
 * Switches the camera director to the named camera. It blends over blendTime when that is above
 * zero, and otherwise cuts at once.
 */
using UnityEngine;

public class SwitchCamera : EventReceiver 
{
	public string cameraName;
	public float blendTime = 1;
	
	public override void Trigger()
	{
		if(blendTime > 0)
		{
			CameraDirector.instance.SmoothToCamera(cameraName, blendTime);
		}
		else
		{
			CameraDirector.instance.CutToCamera(cameraName);
		}
	}
}
