/*
 * Stops the assigned particle system and every particle system beneath it. Emission is turned off
 * on each of them before Stop is called with children included.
 */
using UnityEngine;

public class StopParticles : EventReceiver
{
	public ParticleSystem particleEmitter;
	
	public override void Trigger()
	{
		if(particleEmitter)
		{
			ParticleSystem[] emitters = particleEmitter.GetComponentsInChildren<ParticleSystem>();
			
			for(int i = 0; i < emitters.Length; i++)
            {
                emitters[i].enableEmission = false;
            }
			
			particleEmitter.Stop(true);
		}
	}	
}
