/*
 * On Trigger, turns off emission and clears every particle system under particleEmitter, itself
 * included, then stops it with its children; nothing happens when it is unassigned.
 */
using UnityEngine;

public class StopAndClearParticles : EventReceiver {
	
	public ParticleSystem particleEmitter;
	
	public override void Trigger () {
		if(particleEmitter) {
			ParticleSystem[] ps = particleEmitter.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < ps.Length; i++) {
				ps[i].enableEmission = false;	
				ps[i].Clear(true);
			}
			particleEmitter.Stop(true);
		}
	}
}
