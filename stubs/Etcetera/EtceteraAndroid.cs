// Stand-in for Prime31 Etcetera's Android device calls (plain): local notifications, review page, web view.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	public class Notification
	{
		public long SecondsFromNow;
		public string Title;
		public string Subtitle;
		public string TickerText;
		public string ExtraData;
		public int RequestCode;
	}

	/// <summary>The pending notifications (for tests).</summary>
	public static List<Notification> Scheduled = new List<Notification>();

	public static void cancelAllNotifications()
	{
		Scheduled.Clear();
		Engine.Report("[device] all notifications cancelled");
	}

	public static void scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, string smallIcon, string largeIcon, int requestCode)
	{
		Scheduled.Add(new Notification { SecondsFromNow = secondsFromNow, Title = title, Subtitle = subtitle, TickerText = tickerText, ExtraData = extraData, RequestCode = requestCode });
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
