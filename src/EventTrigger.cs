using System;
using UnityEngine;

/// <summary>
/// Base of the event triggers. Firing checks the TriggerConditions on this object, then raises
/// Triggered and calls Trigger() on every EventReceiver of this object.
/// </summary>
public class EventTrigger : MonoBehaviour
{
	public event Action Triggered;

	public bool triggerEnabled = true;

	private TriggerCondition[] _conditions;
	private EventReceiver[] _receivers;

	/// <summary>
	/// Gathers the conditions and receivers of this object. The flag (false when an owner, a
	/// TimelineEffectTrigger, fires this trigger) changes nothing: no trigger here fires
	/// differently for it.
	/// </summary>
	public void Initialise(bool firesOnItsOwn)
	{
		_conditions = gameObject.GetComponents<TriggerCondition>();
		_receivers = gameObject.GetComponents<EventReceiver>();
	}

	public virtual void TriggerEvent()
	{
		if (!triggerEnabled)
		{
			return;
		}

		if (_receivers == null)
		{
			Initialise(true);
		}

		if (!ConditionsPass(_conditions))
		{
			return;
		}

		if (Triggered != null)
		{
			Triggered();
		}

		FireReceivers(_receivers);
	}

	/// <summary>
	/// Fires the receivers of an object that has no trigger of its own (trigger boxes, collisions).
	/// </summary>
	public static void TriggerEventsOn(GameObject gameObject)
	{
		if (ConditionsPass(gameObject.GetComponents<TriggerCondition>()))
		{
			FireReceivers(gameObject.GetComponents<EventReceiver>());
		}
	}

	static bool ConditionsPass(TriggerCondition[] conditions)
	{
		for (int i = 0; i < conditions.Length; i++)
		{
			if (conditions[i] != null && !conditions[i].ShouldTrigger())
			{
				return false;
			}
		}
		return true;
	}

	static void FireReceivers(EventReceiver[] receivers)
	{
		for (int i = 0; i < receivers.Length; i++)
		{
			// A receiver destroyed by an earlier one is skipped.
			if (receivers[i] != null)
			{
				receivers[i].Trigger();
			}
		}
	}
}
