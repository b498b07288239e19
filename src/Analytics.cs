/*
 * Queues analytics events through one lazily created AnalyticsQueueMobile, dropping them while
 * RuntimeDisableAnayltics is set. A deferred send hands the event to DefferredCallbackManager, so
 * the disabled flag is read when the callback runs, not when it is added.
 */
using UnityEngine;
using System.Collections.Generic;


public class Analytics
{

	static AnalyticsQueueMobile _analyticsQueue;
		
	public static bool RuntimeDisableAnayltics { get; set; }

	/// <summary>
	/// Created on first access and reused by every later send.
	/// </summary>
	public static AnalyticsQueueMobile Queue
	{
		get
		{
			if (_analyticsQueue == null)
			{
				_analyticsQueue = new AnalyticsQueueMobile();
			}
			return _analyticsQueue;
		}
	}

	public static void SendEvent(string eventType, params object[] fields)
	{
		if(RuntimeDisableAnayltics)
		{
			return;
		}
		Queue.Enqueue(eventType, fields);
	}
	
	public static void SendEvent(string eventType, Dictionary<string,object> fields)
	{
		if(RuntimeDisableAnayltics)
		{
			return;
		}
		Queue.Enqueue(eventType, fields);
	}
	
	/// <summary>
	/// The fields are captured by the lambda and sent later through the params overload.
	/// </summary>
	public static void SendDefferedEvent(string eventType, params object[] fields)
	{
		DefferredCallbackManager.AddCallback(() => 
		                                     { 
			SendEvent(eventType, fields);
		});
	}	
}
