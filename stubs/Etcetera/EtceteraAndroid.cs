// Stand-in for Prime31 Etcetera's Android device calls (plain): local notifications, review page, web view.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void cancelAllNotifications()
	{
		Engine.Report("[device] all notifications cancelled");
	}

	/// <summary>
	/// Only prints; unlike the library, no notification is scheduled.
	/// </summary>
	public static void scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, string smallIcon, string largeIcon, int requestCode)
	{
		Engine.Report("[device] notification in " + secondsFromNow + " s: " + title + " - " + subtitle);
	}

	public static void openReviewPageInPlayStore(bool useAmazonAppStore)
	{
		Engine.Report("[device] store review page opens");
	}

	public static void showCustomWebView(string url, bool disableTitle, bool disableBackButton)
	{
		Engine.Report("[device] web view opens: " + url);
	}
}
