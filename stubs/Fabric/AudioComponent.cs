// Stand-in for Fabric's AudioComponent: plays its clip for the clip's length of game time after an event plays it.
using UnityEngine;

namespace Fabric
{
	public class AudioComponent : MonoBehaviour
	{
		public AudioClip AudioClip;
		public float Pitch;
		public float PitchRandomization;
		public bool OverrideParentPitch;
		public bool OverrideParentVolume;
		public float Volume;
		public float VolumeRandomization;
		public bool OverrideFadeProperties;
		public float FadeInTime;
		public float FadeInCurve;
		public float FadeOutTime;
		public float FadeOutCurve;
		public bool Override2DProperties;
		public float Pan2D;

		float _timeLeft;

		public bool IsPlaying()
		{
			return _timeLeft > 0f;
		}

		internal void Play(bool play)
		{
			_timeLeft = play && AudioClip != null ? AudioClip.length : 0f;
		}

		void Update()
		{
			if (_timeLeft > 0f)
			{
				_timeLeft -= Time.deltaTime;
			}
		}
	}
}
