using UnityEngine;

/// <summary>
/// A span of the Timeline above it, in seconds from the timeline's start. The timeline activates
/// the TimelineEffectTrigger on this object when the playhead enters the span and deactivates it
/// when the playhead leaves.
/// </summary>
public class TimelineEffect : MonoBehaviour
{
	public float start;
	public float duration;

	/// <summary>
	/// The nearest Timeline above this effect's object.
	/// </summary>
	public Timeline GetParentTimeline
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				Timeline timeline = t.GetComponent<Timeline>();
				if (timeline != null)
				{
					return timeline;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The effect on the given object or on the nearest object above it; null when there is none.
	/// </summary>
	public static TimelineEffect GetTimelineEffect(Transform transform)
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			TimelineEffect effect = t.GetComponent<TimelineEffect>();
			if (effect != null)
			{
				return effect;
			}
		}
		return null;
	}
}
