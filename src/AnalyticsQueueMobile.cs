using System.Collections.Generic;
using ZensaRex;

/// <summary>
/// Keeps the analytics events in the order they were sent and hands each, with the current A/B
/// state key, to the analytics library.
/// </summary>
public class AnalyticsQueueMobile
{
	Queue<KeyValuePair<string, Dictionary<string, object>>> _events = new Queue<KeyValuePair<string, Dictionary<string, object>>>();
	bool _sending;

	/// <summary>
	/// Positional fields are named by their index.
	/// </summary>
	public void Enqueue(string eventType, object[] fields)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		for (int i = 0; i < fields.Length; i++)
		{
			parameters[i.ToString()] = fields[i];
		}
		Enqueue(eventType, parameters);
	}

	/// <summary>
	/// An event sent while an earlier one is being handed on waits its turn behind it.
	/// </summary>
	public void Enqueue(string eventType, Dictionary<string, object> fields)
	{
		_events.Enqueue(new KeyValuePair<string, Dictionary<string, object>>(eventType, fields));
		if (_sending)
		{
			return;
		}
		_sending = true;
		try
		{
			while (_events.Count > 0)
			{
				KeyValuePair<string, Dictionary<string, object>> next = _events.Dequeue();
				ZensaRexAnalytics.LogEvent(next.Key, next.Value, ZensaRexAnalytics.StateKey);
			}
		}
		finally
		{
			_sending = false;
		}
	}
}
