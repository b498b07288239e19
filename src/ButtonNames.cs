using UnityEngine;
#if UNITY_EDITOR
using Opencoding.CommandHandlers;
#endif

public class ButtonNames : SingletonAsset<ButtonNames>
{
	public AnalyticsID[] _AnalyticsIDs;
	
	[HideInInspector]
	public int _NextID;

	public string GetName(int id)
	{
		foreach (AnalyticsID analyticsID in _AnalyticsIDs)
		{
			if (analyticsID._InternalID == id)
				return analyticsID._Name;
		}

		return null;
	}
}
