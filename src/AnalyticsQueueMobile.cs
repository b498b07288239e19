using System.Collections.Generic;
using ZensaRex;

/// <summary>
/// Hands each analytics event, as it is sent and so in order, with the current A/B state key to
/// the analytics library.
/// </summary>
public class AnalyticsQueueMobile
{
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

	public void Enqueue(string eventType, Dictionary<string, object> fields)
	{
		ZensaRexAnalytics.LogEvent(eventType, fields, ZensaRexAnalytics.StateKey);
	}
}
