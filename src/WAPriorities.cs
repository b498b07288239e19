using UnityEngine;
using System;
using System.Collections.Generic;

public class WAPriorities : SingletonAsset<WAPriorities>
{
	[Serializable]
	public class WAPriority
	{
		public string _Name;
		public int _Priority;
	}

	/// <summary>
	/// An event is sent when its priority number is at or below this value, so raising it lets more
	/// events through.
	/// </summary>
	public int _Priority = 4;	// better to let through too many analytics events than too few!
    public int _MinTimeBetweenSessionsInSeconds = 120;
    public WAPriority[] _Priorities;

    private Dictionary<string, int> _prioritiesLookup;
    /// <summary>
    /// Built once on first use; a duplicate _Name makes Add throw, and later edits to _Priorities
    /// are not seen.
    /// </summary>
    private Dictionary<string, int> PrioritiesLookup { get { if (_prioritiesLookup == null) { _prioritiesLookup = new Dictionary<string, int>(); for (int i = 0; i < _Priorities.Length; ++i) _prioritiesLookup.Add(_Priorities[i]._Name, _Priorities[i]._Priority); } return _prioritiesLookup; } }

	public bool ShouldSend(string eventName)
	{
		// An event name not in the table is not sent.
		int priority;
		return PrioritiesLookup.TryGetValue(eventName, out priority) && priority <= _Priority;
	}
}
