// Stand-in for the Adjust attribution SDK (com.adjust.sdk, plain): start reports one attribution, trackEvent prints.
using System;
using UnityEngine;

namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production,
	}

	public enum AdjustLogLevel
	{
		Verbose,
		Assert,
	}

	public class AdjustAttribution
	{
		public string trackerName { get; internal set; }
		public string trackerToken { get; internal set; }
		public string network { get; internal set; }
		public string campaign { get; internal set; }
		public string adgroup { get; internal set; }
		public string creative { get; internal set; }
	}

	public class AdjustConfig
	{
		internal Action<AdjustAttribution> attributionChanged;

		/// <summary>
		/// The app token and environment are discarded, and setLogLevel and
		/// setEventBufferingEnabled do nothing; the Adjust SDK keeps these settings.
		/// </summary>
		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
		}

		public void setLogLevel(AdjustLogLevel logLevel)
		{
		}

		public void setEventBufferingEnabled(bool eventBufferingEnabled)
		{
		}

		public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate, string sceneName)
		{
			attributionChanged = attributionChangedDelegate;
		}
	}

	public class AdjustEvent
	{
		internal string token;
		internal string revenue = "";

		public AdjustEvent(string eventToken)
		{
			token = eventToken;
		}

		public void setRevenue(double amount, string currency)
		{
			revenue = " revenue " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency;
		}
	}

	public class Adjust : MonoBehaviour
	{
		/// <summary>Reports one attribution (an organic install) to the config's delegate at once.</summary>
		public static void start(AdjustConfig adjustConfig)
		{
			Engine.Report("[attribution] started");
			if (adjustConfig.attributionChanged != null)
			{
				adjustConfig.attributionChanged(new AdjustAttribution { trackerName = "Organic", trackerToken = "organic", network = "Organic" });
			}
		}

		/// <summary>
		/// Only prints; unlike Adjust, nothing is sent.
		/// </summary>
		public static void trackEvent(AdjustEvent adjustEvent)
		{
			Engine.Report("[attribution] event " + adjustEvent.token + adjustEvent.revenue);
		}
	}
}
