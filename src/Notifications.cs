/*
 * Keeps one persistent object that reports analytics sessions and schedules a chest-ready local
 * notification. Awake keeps the first instance and destroys later duplicates, and Start opens a
 * session. Going to the background records the time, then calls SendQueuedMessages, which
 * schedules the chest notification if notifications are enabled. On resume, a long enough absence
 * closes the old session and opens a new one. Launch and resume both cancel every pending
 * notification, so a scheduled one only fires while the app is away. Quitting closes the session
 * and schedules as well.
 */
using UnityEngine;

public class Notifications : LazilyCreatedSceneSingleton<Notifications> 
{
	private void Awake ()
	{
		// A second copy arriving with a new scene removes itself, so only the first instance
		// survives scene loads.
		if (_instance != null) {
			Destroy ( gameObject );
			return;
		} else 	{
			LazilyCreatedSceneSingleton<Notifications>._instance = this;
			DontDestroyOnLoad (gameObject);
			CheckForLocalNotifications(true);
		}
	}

	System.DateTime _sessionStart;
	System.DateTime _wentToBackground;

	/// <summary>
	/// Launch starts the analytics session once every object of the scene is awake and the save is
	/// loaded.
	/// </summary>
	private void Start ()
	{
		StartSession();
	}

	private void StartSession ()
	{
		_sessionStart = System.DateTime.UtcNow;
		PlayerProgress progress = SelfInstantiatingSingleton<PlayerProgress>.Instance;
		// The session report carries device details, whether sound is on, and the player's
		// warriors, coins and best score at this moment.
		WA.session_started(SystemInfo.deviceModel, SystemInfo.graphicsDeviceName, SystemInfo.operatingSystem, !AudioMuteManager.CompletelyMuted, progress.NumberOfUnlockedWarriors, progress.TotalCoins, progress.BestScore);
	}
	
	private void OnApplicationQuit()
	{
		Debug.Log ( "Notifications:OnApplicationQuit" );
		
		// Duration is the whole seconds elapsed since the last StartSession.
		WA.session_ended((int)(System.DateTime.UtcNow - _sessionStart).TotalSeconds);
		SendQueuedMessages();
	}
	
	private void OnApplicationPause(bool zPaused)
	{
		Debug.Log ( "Notifications:OnApplicationPause" );
		
		if (zPaused)
		{
			_wentToBackground = System.DateTime.UtcNow;
			SendQueuedMessages();
		}
		else
		{
			// A short spell in the background continues the session; a longer one ends it where it
			// went to the background and starts a new one.
			if ((System.DateTime.UtcNow - _wentToBackground).TotalSeconds > WAPriorities.Instance._MinTimeBetweenSessionsInSeconds)
			{
				WA.session_ended((int)(_wentToBackground - _sessionStart).TotalSeconds);
				StartSession();
			}
			CheckForLocalNotifications(false);
		}
	}	
	
	#region FromWarriorsMobile
	/// <summary>
	/// Ignores its flag and cancels every pending notification, since the player is back in the
	/// app.
	/// </summary>
	private void CheckForLocalNotifications ( bool zJustLaunched )
	{
		EtceteraAndroid.cancelAllNotifications();
	}
	
	private void SendChestNotification ()
	{
		// A chest time already in the past means the chest is ready, so nothing is scheduled.
		if (SelfInstantiatingSingleton<PlayerProgress>.Instance.TimeForNextChest < System.DateTime.UtcNow)
			return;
		GlobalGameSettings.NotificationSettings settings = SingletonAsset<GlobalGameSettings>.Instance._NotificationSettings;
		
		System.DateTime nextChestLocalTime = SelfInstantiatingSingleton<PlayerProgress>.Instance.TimeForNextChest.ToLocalTime();
		// Moves the alert into the allowed hours. With earliest 9 and latest 21, a chest due at
		// 23:30 is moved to 09:00 the next day, and one due at 06:10 to 09:00 the same day. A
		// chest due at 21:45 stays, because only the hour is compared.
		if ( nextChestLocalTime.Hour > settings._LatestHour )
		{
			nextChestLocalTime = nextChestLocalTime.AddDays(1);
			nextChestLocalTime = new System.DateTime(nextChestLocalTime.Year, nextChestLocalTime.Month, nextChestLocalTime.Day, settings._EarliestHour, 0, 0 );
		} 
		else if ( nextChestLocalTime.Hour < settings._EarliestHour )
		{
			nextChestLocalTime = new System.DateTime(nextChestLocalTime.Year, nextChestLocalTime.Month, nextChestLocalTime.Day, settings._EarliestHour, 0, 0 );
		}
		
		ScheduleLocalNotification ( "Chest", settings._ChestNotificationTitle.Translate(), settings._ChestNotificationBody.Translate(), nextChestLocalTime );
	}
	
	private void ResetBadge ()
	{
		
	}
	
	
	#endregion
	
	#region from mobile
	public bool GameDataChanged
	{
		get;
		set;
	}	
	
	public bool LoadGameData(SaveGameData loadedData)
	{
		return false;
	}
	
	public void SaveGameData(SaveGameData dataToSave)
	{
	}
	
	public void ResetGameData()
	{
		GameDataChanged = true;
	}
	
	public class NotificationData
	{
	}
	#endregion

#region QueueSendTimers

	protected virtual void SendQueuedMessages()
	{			
		if (!SelfInstantiatingSingleton<PlayerProgress>.Instance.NotificationsEnabled)
		{
			Debug.Log("Notifications: SendQueuedMessages() Notifications Disabled");
			return;
		}
		SendChestNotification ();
	}
	
#endregion

#region NotificationPlugin

	private void ScheduleLocalNotification(string id, string title, string message, System.DateTime zWhen, int idType = 0)
	{
		// zWhen is local time, so it is measured against local now, and the fractional seconds are
		// truncated into the delay.
		long diff = (long)zWhen.Subtract(System.DateTime.Now).TotalSeconds;
		EtceteraAndroid.scheduleNotification (diff, title, message, message, id, "notification_icon", null, idType);			
		Debug.Log("Scheduling Notification with ID: " + id + " : "+ id + " : "+zWhen + " : " + zWhen);
	}

#endregion
}
