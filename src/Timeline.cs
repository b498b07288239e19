using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the TimelineEffects under it over game time. As the playhead enters an effect's span the
/// effect's TimelineEffectTriggers are activated, and deactivated as it leaves; a jump activates
/// the effects it lands inside and skips the ones it passes over. The timeline's length is the end
/// of its last effect or its last label, whichever is later.
/// </summary>
public class Timeline : MonoBehaviour
{
	[Serializable]
	public class Label
	{
		public string name;
		public float time;
	}

	/// <summary>
	/// Named times. A label's span runs to the next later label, or to the end of the timeline.
	/// </summary>
	public List<Label> labels = new List<Label>();

	private enum EffectState
	{
		Before,
		Active,
		After,
	}

	// Null until the timeline starts, and again after Stop.
	private List<TimelineEffect> _effects;
	private EffectState[] _states;
	private float _time;
	private float _length;
	private float _stopTime;
	// While a label's span plays, effects starting where it ends belong to the next span.
	private bool _stopBeforeEnd;
	private bool _playing;
	private string _label;
	// Changes whenever the playhead jumps, so a pass over the effects that a receiver interrupted
	// (by restarting or moving this timeline) goes no further.
	private int _run;

	public bool isPlaying { get { return _playing; } }

	public bool processingDebugStart { get { return false; } }

	public float currentTime { get { return _time; } }

	/// <summary>
	/// Goes on from where the playhead is to the end; from the start when it had ended.
	/// </summary>
	public void Play()
	{
		if (_effects == null || _time >= _length)
		{
			Begin();
		}
		_label = null;
		_stopTime = _length;
		_stopBeforeEnd = false;
		_playing = true;
	}

	public void Play(bool fromStart)
	{
		if (fromStart)
		{
			Stop();
		}
		Play();
	}

	/// <summary>
	/// Stops and rewinds; the active effects are deactivated.
	/// </summary>
	public void Stop()
	{
		if (_effects != null)
		{
			Seek(0f);
		}
		_effects = null;
		_time = 0f;
		_label = null;
		_playing = false;
	}

	public void Pause()
	{
		_playing = false;
	}

	public void Resume()
	{
		_playing = _effects != null && _time < _stopTime;
	}

	public void GotoTime(float time)
	{
		if (_effects == null)
		{
			Begin();
		}
		_label = null;
		Seek(time);
	}

	/// <summary>
	/// Jumps to the label and plays its span. Does nothing while the timeline is already in that
	/// span, so it may be called every frame.
	/// </summary>
	public void GotoLabel(string label)
	{
		if (_label == label)
		{
			return;
		}

		int index = labels.FindIndex(l => l.name == label);
		if (index < 0)
		{
			return;
		}

		if (_effects == null)
		{
			Begin();
		}

		float labelTime = labels[index].time;
		float end = _length;
		foreach (Label other in labels)
		{
			if (other.time > labelTime && other.time < end)
			{
				end = other.time;
			}
		}

		_label = label;
		_stopTime = end;
		_stopBeforeEnd = end > labelTime;
		_playing = true;
		Seek(labelTime);
	}

	public bool HasLabel(string label)
	{
		return labels.Exists(l => l.name == label);
	}

	void Update()
	{
		if (!_playing)
		{
			return;
		}

		_time += Time.deltaTime;
		if (_time > _stopTime)
		{
			_time = _stopTime;
		}

		int run = _run;
		Step(_time);
		if (run == _run && _time >= _stopTime)
		{
			_playing = false;
		}
	}

	/// <summary>
	/// Gathers the effects, rewinds, and tells the objects under the effects with TimelineStart.
	/// </summary>
	void Begin()
	{
		_run++;
		_effects = GetComponentsInChildren<TimelineEffect>(true)
			.Where(effect => effect.GetParentTimeline == this)
			.OrderBy(effect => effect.start)
			.ToList();
		_states = new EffectState[_effects.Count];
		_time = 0f;

		_length = 0f;
		foreach (TimelineEffect effect in _effects)
		{
			_length = Math.Max(_length, effect.start + effect.duration);
		}
		foreach (Label label in labels)
		{
			_length = Math.Max(_length, label.time);
		}
		_stopTime = _length;
		_stopBeforeEnd = false;

		List<GotoTimeHelper> sorted = _effects.Select(effect => new GotoTimeHelper { timelineEffect = effect }).ToList();
		HashSet<GameObject> told = new HashSet<GameObject>();
		foreach (TimelineEffect effect in _effects)
		{
			foreach (Transform child in effect.GetComponentsInChildren<Transform>(true))
			{
				if (told.Add(child.gameObject))
				{
					child.gameObject.SendMessage("TimelineStart", sorted, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// Moves the playhead straight to the time: effects it lands inside become active, others not.
	/// Effects starting at that time start when the timeline next plays.
	/// </summary>
	void Seek(float time)
	{
		int run = ++_run;
		_time = time;
		for (int i = 0; i < _effects.Count; i++)
		{
			TimelineEffect effect = _effects[i];
			if (effect == null)
			{
				continue;
			}

			EffectState state = effect.start >= time ? EffectState.Before
				: time < effect.start + effect.duration ? EffectState.Active : EffectState.After;
			EffectState old = _states[i];
			_states[i] = state;
			if (old == EffectState.Active && state != EffectState.Active)
			{
				Notify(effect, false);
			}
			else if (old != EffectState.Active && state == EffectState.Active)
			{
				Notify(effect, true);
			}

			if (run != _run)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Plays forward to the time: effects the playhead has reached start, and those it has passed
	/// the end of stop (an effect passed over in one frame does both).
	/// </summary>
	void Step(float time)
	{
		int run = _run;
		for (int i = 0; i < _effects.Count; i++)
		{
			TimelineEffect effect = _effects[i];
			if (effect == null)
			{
				continue;
			}

			if (_states[i] == EffectState.Before && effect.start <= time && (!_stopBeforeEnd || effect.start < _stopTime))
			{
				_states[i] = EffectState.Active;
				Notify(effect, true);
				if (run != _run)
				{
					return;
				}
			}

			if (_states[i] == EffectState.Active && effect.start + effect.duration <= time)
			{
				_states[i] = EffectState.After;
				Notify(effect, false);
				if (run != _run)
				{
					return;
				}
			}
		}
	}

	static void Notify(TimelineEffect effect, bool activate)
	{
		foreach (TimelineEffectTrigger trigger in effect.gameObject.GetComponents<TimelineEffectTrigger>())
		{
			if (activate)
			{
				trigger.Activate();
			}
			else
			{
				trigger.Deactivate();
			}
		}
	}
}
