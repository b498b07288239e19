/*
 * Stops the assigned audio source each time this receiver is triggered.
 */
using UnityEngine;

public class StopAudioSource : EventReceiver 
{
	public AudioSource audioSource;
	
	public override void Trigger()
	{
		audioSource.Stop();
	}
}
