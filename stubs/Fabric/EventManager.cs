// Stand-in for the Fabric audio middleware's event router (plain: prints each event and action, and whether it is heard).
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
	public enum EventAction
	{
		PlaySound,
		StopSound,
		SetVolume,
		SetPitch,
		AdvanceSequence,
		ResetSequence,
		SetDSPParameter,
	}

	[System.Serializable]
	public class DSPParameterData
	{
	}

	/// <summary>
	/// PlaySound and StopSound reach the active AudioComponents whose object is named after the event
	/// (e.g. "Vox/Pool1"). A sound is heard when a live object of this set-up is named after the
	/// event's first part ("Music" for "Music/Menu") and no group above it is muted.
	/// </summary>
	public class EventManager : MonoBehaviour
	{
		/// <summary>Cleared by reflection (FabricUtils); Instance finds or creates the next one.</summary>
		private static EventManager _instance;

		public static EventManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType(typeof(EventManager)) as EventManager;
				}
				if (_instance == null)
				{
					_instance = new GameObject("EventManager", typeof(EventManager)).GetComponent<EventManager>();
				}
				return _instance;
			}
		}

		public void PostEvent(string eventName)
		{
			PostEvent(eventName, EventAction.PlaySound, null);
		}

		public void PostEvent(string eventName, EventAction eventAction)
		{
			PostEvent(eventName, eventAction, null);
		}

		public void PostEvent(string eventName, EventAction eventAction, object parameter)
		{
			Engine.Report("[audio] " + eventName + " " + eventAction + (parameter != null ? " " + System.Convert.ToString(parameter, System.Globalization.CultureInfo.InvariantCulture) : "")
				+ (eventAction == EventAction.PlaySound && !Heard(eventName.Split('/')[0]) ? " (muted)" : ""));
			if (eventAction != EventAction.PlaySound && eventAction != EventAction.StopSound)
			{
				return;
			}
			foreach (AudioComponent audio in Resources.FindObjectsOfTypeAll<AudioComponent>())
			{
				if (audio.gameObject.name == eventName && audio.gameObject.activeInHierarchy)
				{
					audio.Play(eventAction == EventAction.PlaySound);
				}
			}
		}

		bool Heard(string part)
		{
			foreach (Transform found in GetComponentsInChildren<Transform>())
			{
				if (found.gameObject.name == part)
				{
					for (Transform t = found; t != null; t = t.parent)
					{
						GroupComponent group = t.GetComponent<GroupComponent>();
						if (group != null && group.Mute)
						{
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>The root of an audio set-up: reports the set-up coming and going.</summary>
	public class FabricManager : MonoBehaviour
	{
		void Awake()
		{
			Engine.Report("[audio] set-up " + name.Replace("(Clone)", "") + " loaded");
		}

		void OnDestroy()
		{
			Engine.Report("[audio] set-up " + name.Replace("(Clone)", "") + " unloaded");
		}
	}

	public class GroupComponent : MonoBehaviour
	{
		public bool Mute;
	}

	public class DynamicMixer : MonoBehaviour
	{
		/// <summary>The active presets, in the order they were added.</summary>
		public List<string> Presets = new List<string>();

		public void AddPreset(string presetName)
		{
			if (!Presets.Contains(presetName))
			{
				Presets.Add(presetName);
			}
			Engine.Report("[audio] mixer preset added: " + presetName);
		}

		public void RemovePreset(string presetName)
		{
			Presets.Remove(presetName);
			Engine.Report("[audio] mixer preset removed: " + presetName);
		}

		/// <summary>Replaces the active presets with this one.</summary>
		public void SwitchPreset(string presetName)
		{
			Presets.Clear();
			Presets.Add(presetName);
			Engine.Report("[audio] mixer preset switched to: " + presetName);
		}
	}

	public static class GetDynamicMixer
	{
		static DynamicMixer _mixer;

		public static DynamicMixer Instance()
		{
			if (_mixer == null)
			{
				_mixer = new GameObject("DynamicMixer", typeof(DynamicMixer)).GetComponent<DynamicMixer>();
			}
			return _mixer;
		}
	}
}
