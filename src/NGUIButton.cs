using UnityEngine;

/// <summary>
/// An NGUI button: a click fires the EventTrigger on the same object.
/// </summary>
public class NGUIButton : MonoBehaviour
{
	private EventTrigger _trigger;

	public EventTrigger Trigger
	{
		get
		{
			if (_trigger == null)
			{
				_trigger = GetComponent<EventTrigger>();
			}
			return _trigger;
		}
	}

	/// <summary>
	/// Sent by NGUI when the button is clicked.
	/// </summary>
	private void OnClick()
	{
		Trigger.TriggerEvent();
	}
}
