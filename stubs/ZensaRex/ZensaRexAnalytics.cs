// Stand-in for the ZensaRex analytics library (plain): keeps the A/B state key and records and prints each event.
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRex
{
	public static class ZensaRexAnalytics
	{
		public static string StateKey { get; set; }

		/// <summary>The name of every logged event (for tests).</summary>
		public static List<string> Logged = new List<string>();

		public static void LogEvent(string eventName, Dictionary<string, object> parameters, string stateKey)
		{
			string line = eventName;
			foreach (KeyValuePair<string, object> p in parameters)
			{
				line += " " + p.Key + "=" + System.Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (!string.IsNullOrEmpty(stateKey))
			{
				line += " [state " + stateKey + "]";
			}
			Logged.Add(eventName);
			Engine.Report("[analytics] " + line);
		}
	}
}
