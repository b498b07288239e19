// Stand-in for the Fabric audio middleware's event router (plain: records and prints each event and action).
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
	/// (e.g. "Vox/Pool1").
	/// </summary>
	public class EventManager : MonoBehaviour
	{
		/// <summary>Cleared by reflection (FabricUtils); Instance finds or creates the next one.</summary>
		private static EventManager _instance;

		/// <summary>Every posted event as "event:action" (for tests).</summary>
		public static List<string> Posted = new List<string>();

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
			Posted.Add(eventName + ":" + eventAction);
			Engine.Report("[audio] " + eventName + " " + eventAction + (parameter != null ? " " + System.Convert.ToString(parameter, System.Globalization.CultureInfo.InvariantCulture) : ""));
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
	}

	public class FabricManager : MonoBehaviour
	{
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
