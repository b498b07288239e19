/*
 * Preloads voice event data and its audio clips from Resources, and plays voice lines through a
 * fixed pool of audio components. Awake loads data for PlayVOXSound objects and for requests
 * queued before the manager existed. PlayVox takes the first free component, applies the voice
 * type's settings, picks a random preloaded clip and posts that slot's event. Update frees
 * components once they stop playing.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class VoiceManager : SceneSingleton<VoiceManager>
{
	/// <summary>
	/// A slot's event name is Vox/Pool followed by its array index plus one.
	/// </summary>
	public AudioComponent[] _AudioPool;

	private List<AudioComponent> _unusedAudioSources = new List<AudioComponent>();
	private Dictionary<string, AudioComponent> _usedAudioSourcesLookup = new Dictionary<string, AudioComponent>();
	private List<AudioComponent> _usedAudioSources = new List<AudioComponent>();

	private Dictionary<string, AudioClip> _loadedClips = new Dictionary<string, AudioClip>();
	private Dictionary<string, VoiceData> _voiceData = new Dictionary<string, VoiceData>();

	/// <summary>
	/// This queue is static so that requests made before any VoiceManager exists survive until
	/// Awake drains them.
	/// </summary>
	private static List<VoiceDataDescripter> _delayedVoxDataToLoad = new List<VoiceManager.VoiceDataDescripter>();

	protected override void Awake()
	{
		base.Awake();
		_unusedAudioSources.AddRange(_AudioPool);

		PlayVOXSound[] availableVoxSounds = Resources.FindObjectsOfTypeAll<PlayVOXSound>();

		for (int i = 0; i < availableVoxSounds.Length; i++)
		{
			// FindObjectsOfTypeAll can return hidden objects; those flagged HideInHierarchy are
			// skipped.
			if (availableVoxSounds[i].gameObject != null && availableVoxSounds[i].hideFlags != HideFlags.HideInHierarchy)
			{
				LoadInVoiceData(availableVoxSounds[i]._WarriorType, availableVoxSounds[i].eventString);
			}
		}

		for (int i = 0; i < _delayedVoxDataToLoad.Count; i++)
		{
			LoadInVoiceData(_delayedVoxDataToLoad[i]._WarriorType, _delayedVoxDataToLoad[i]._Event);
		}

		_delayedVoxDataToLoad.Clear();
	}

	public static void LoadInAdditionalVoiceData(WarriorType warriorType, string eventName)
	{
		if (VoiceManager.IsInitialised == true)
		{
			VoiceManager.Instance.LoadInVoiceData(warriorType, eventName);
		}
		else
		{
			_delayedVoxDataToLoad.Add(new VoiceDataDescripter(){ _WarriorType = warriorType, _Event = eventName });
		}
	}
	
	public void LoadInVoiceData(WarriorType warriorType, string eventName)
	{
		// A failed load is cached as null too, so a missing event is not loaded again and is
		// simply ignored.
		if (_voiceData.ContainsKey(eventName) == false)
		{
			_voiceData[eventName] = Resources.Load<VoiceData>("VoxEvents/" + eventName);
		}

		VoiceData data = _voiceData[eventName];
		if (data == null)
		{
			return;
		}

		for (int i = 0; i < data._VoiceTypes.Length; i++)
		{
			LoadInAudioClips(data._VoiceTypes[i]);
		}
	}

	private void LoadInAudioClips(VoiceData.VoiceType voiceType)
	{
		if (voiceType == null)
		{
			return;
		}

		for (int i = 0; i < voiceType._AudioClips.Length; i++)
		{
			// Clips are keyed by resource path and loaded once, even when several events share
			// them.
			if (_loadedClips.ContainsKey(voiceType._AudioClips[i]) == false)
			{
				_loadedClips[voiceType._AudioClips[i]] = Resources.Load<AudioClip>(voiceType._AudioClips[i]);
			}
		}
	}

	public void PlayVox(string voiceType, string eventName, float volume, float pitch, WarriorType warriorType, WarriorGender gender)
	{
		// The event must already be loaded through LoadInVoiceData, because the indexer throws for
		// unknown keys. A free pool component must also exist.
		VoiceData data = _voiceData[eventName];
		if (data == null)
		{
			return;
		}

		VoiceData.VoiceType voiceTypeData = _voiceData[eventName].GetVoiceType(voiceType, gender);
		if (voiceTypeData == null)
		{
			return;
		}

		AudioComponent audio = _unusedAudioSources[0];
		_unusedAudioSources.RemoveAt(0);
		// Replaying an event repoints its entry at the new component, so StopVox reaches only the
		// latest line for that event.
		_usedAudioSourcesLookup[eventName] = audio;
		_usedAudioSources.Add(audio);

		// Multiplies the voice type's value by the caller's; for example, 1.2 times 0.5 gives 0.6.
		audio.Pitch = voiceTypeData._Pitch * pitch;
		audio.PitchRandomization = voiceTypeData._PitchRandomization;
		audio.OverrideParentPitch = voiceTypeData._OverrideParentPitch;
		audio.OverrideParentVolume = voiceTypeData._OverrideParentVolume;
		audio.Volume = voiceTypeData._Volume * volume;
		audio.VolumeRandomization = voiceTypeData._VolumeRandomization;
		audio.OverrideFadeProperties = voiceTypeData._OverrideFadeProperties;
		audio.FadeInTime = voiceTypeData._FadeInTime;
		audio.FadeInCurve = voiceTypeData._FadeInCurve;
		audio.FadeOutTime = voiceTypeData._FadeOutTime;
		audio.FadeOutCurve = voiceTypeData._FadeOutCurve;
		audio.Override2DProperties = voiceTypeData._Override2DProperties;
		audio.Pan2D = voiceTypeData._Pan2D;

		// The int overload excludes the maximum, so three clips give an index of 0, 1 or 2.
		int index = Random.Range(0, voiceTypeData._AudioClips.Length);
		audio.AudioClip = _loadedClips[voiceTypeData._AudioClips[index]];

		// For example, the component at index 2 posts Vox/Pool3.
		EventManager.Instance.PostEvent("Vox/Pool" + (System.Array.IndexOf(_AudioPool, audio) + 1).ToString());
	}

	void Update()
	{
		// Walks backwards so that RemoveAt does not shift entries not yet checked.
		for (int i = _usedAudioSources.Count - 1; i >= 0; i--)
		{
			if (_usedAudioSources[i].IsPlaying() == false)
			{
				// A finished line's event no longer points at this component, so StopVox can't
				// stop the next line it plays.
				foreach (string eventName in new List<string>(_usedAudioSourcesLookup.Keys))
				{
					if (_usedAudioSourcesLookup[eventName] == _usedAudioSources[i])
					{
						_usedAudioSourcesLookup.Remove(eventName);
					}
				}
				_unusedAudioSources.Add(_usedAudioSources[i]);
				_usedAudioSources.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Does nothing for events never played or whose line has finished.
	/// </summary>
	public void StopVox(string eventName)
	{
		if (_usedAudioSourcesLookup.ContainsKey(eventName))
		{
			AudioComponent audio = _usedAudioSourcesLookup[eventName];
			EventManager.Instance.PostEvent("Vox/Pool" + (System.Array.IndexOf(_AudioPool, audio) + 1).ToString(), EventAction.StopSound);
		}
	}

	private class VoiceDataDescripter
	{
		public WarriorType _WarriorType;
		public string _Event;
	}
}
