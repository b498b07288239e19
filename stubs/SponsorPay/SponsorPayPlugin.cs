// Stand-in for the SponsorPay (Fyber) ad plugin (plain): an offer is always available, a "video" plays to its end
// (or, once CloseVideoEarly is set, closes early), and each coin request reports the videos finished since the last one.
using System;
using UnityEngine;

namespace SponsorPay
{
	public class SuccessfulCurrencyResponse
	{
		/// <summary>Videos finished since the last request (FyberManager multiplies it by its coins per video).</summary>
		public double DeltaOfCoins { get; private set; }

		public SuccessfulCurrencyResponse(double deltaOfCoins)
		{
			DeltaOfCoins = deltaOfCoins;
		}
	}

	public class RequestError
	{
	}

	public class SponsorPayPlugin
	{
		/// <summary>When set, the next video is closed before its end (the start's `closevideo`).</summary>
		public static bool CloseVideoEarly;

		int _videosFinished;

		public event Action<SuccessfulCurrencyResponse> OnSuccessfulCurrencyRequestReceived;
		public event Action<RequestError> OnDeltaOfCoinsRequestFailed;
		public event Action<bool> OnBrandEngageRequestResponseReceived;
		public event Action<string> OnBrandEngageRequestErrorReceived;
		public event Action<string> OnBrandEngageResultReceived;

		public void ShowBrandEngageRewardNotification(bool showNotification)
		{
		}

		public void ShowVCSNotifications(bool showNotification)
		{
		}

		public void Start(string appId, string userId, string securityToken)
		{
		}

		public void RequestNewCoins()
		{
			int delta = _videosFinished;
			_videosFinished = 0;
			if (OnSuccessfulCurrencyRequestReceived != null)
			{
				OnSuccessfulCurrencyRequestReceived(new SuccessfulCurrencyResponse(delta));
			}
		}

		public void RequestBrandEngageOffers()
		{
			if (OnBrandEngageRequestResponseReceived != null)
			{
				OnBrandEngageRequestResponseReceived(true);
			}
		}

		/// <summary>
		/// Plays the video at once; a finished video counts towards the next coin request.
		/// </summary>
		public void StartBrandEngage()
		{
			Engine.Report("[ads] reward video plays");
			bool closed = CloseVideoEarly;
			CloseVideoEarly = false;
			string result = closed ? "CLOSE_ABORTED" : "CLOSE_FINISHED";
			Engine.Report("[ads] reward video closed: " + result);
			if (!closed)
			{
				_videosFinished++;
			}
			if (OnBrandEngageResultReceived != null)
			{
				OnBrandEngageResultReceived(result);
			}
		}
	}
}

/// <summary>Holds the plugin on a hidden scene object, so a fresh engine gets a fresh plugin.</summary>
public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	static SponsorPayPluginMonoBehaviour _host;
	SponsorPay.SponsorPayPlugin _plugin = new SponsorPay.SponsorPayPlugin();

	public static SponsorPay.SponsorPayPlugin PluginInstance
	{
		get
		{
			if (_host == null)
			{
				_host = new GameObject("SponsorPayPlugin", typeof(SponsorPayPluginMonoBehaviour)).GetComponent<SponsorPayPluginMonoBehaviour>();
				_host.gameObject.hideFlags = HideFlags.HideInHierarchy;
			}
			return _host._plugin;
		}
	}
}
