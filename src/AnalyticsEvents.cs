/*
 * A singleton asset that maps each EventTypes value, by its integer index, to an event name and
 * parameter names. SendEvent passes that name with the caller's fields on to Analytics.SendEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEvents : SingletonAsset<AnalyticsEvents>
{
	#region Types

	public enum EventTypes
	{
			BUTTON_CLICK = 0,
	}

	[System.Serializable]
	public class EventType
	{
		public string 		_Name;
		public string[]		_Params;
	}

	#endregion // Types

	#region Members

	[EnumArray( typeof( EventTypes ) )]
	public EventType[] 		_EventTypes;

	#endregion // Members

	#region Methods

	public void SendEvent( EventTypes eventType, Dictionary<string, object> fields )
	{
		// Only BUTTON_CLICK is handled; any other value sends nothing.
		switch( eventType )
		{
			case EventTypes.BUTTON_CLICK:
							// BUTTON_CLICK is 0, so this reads _EventTypes[0]._Name as the event
							// name.
							Analytics.SendEvent( _EventTypes[(int)eventType]._Name, fields );
							break;
		}
	}

	#endregion // Methods
}
