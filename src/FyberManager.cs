using UnityEngine;

// *** Integration callbacks ***
// http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_integration_callback_handler

/**
 * Script "skeleton" that demonstrate all callbacks that should be available 
 * 
 */ 
public class FyberManager : SceneSingleton<FyberManager>
{
	/// <summary>
	/// Two extra coin requests are allowed after a video finishes before the player is shown an
	/// error.
	/// </summary>
	const int NUMBER_OF_RETRIES = 2;

	SponsorPay.SponsorPayPlugin _sponsorPayPlugin;
	
	public BoolDebugVariable	_Debug;

	bool _offersAvailable;
	bool _requestingOffer;
	bool _ignoreError;
	int _retryCount;
	
	public bool OfferAvailable { get { return _offersAvailable; } }
	
	void Start()
	{
		this._sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;

		// Subscribe to Sponsorpay Plugin's events
		// http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_integration_callback_handler
		
		// Coin request events
		this._sponsorPayPlugin.OnSuccessfulCurrencyRequestReceived += this.OnSuccessfulCurrencyRequestReceived;
		this._sponsorPayPlugin.OnDeltaOfCoinsRequestFailed += this.OnSPDeltaOfCoinsRequestFailed;
		
		// MBE events
		this._sponsorPayPlugin.OnBrandEngageRequestResponseReceived += this.OnSPBrandEngageResponseReceived;
		this._sponsorPayPlugin.OnBrandEngageRequestErrorReceived += this.OnSPBrandEngageErrorReceived;
		this._sponsorPayPlugin.OnBrandEngageResultReceived += this.OnMBEResultReceived;

		// Make sure we don't show notifications unless we want them
		this._sponsorPayPlugin.ShowBrandEngageRewardNotification(false);
		this._sponsorPayPlugin.ShowVCSNotifications(false);

		// Request Coins
		_sponsorPayPlugin.Start(SingletonAsset< FyberManagerData >.Instance.AppID, null /* UserID it's optional */, SingletonAsset< FyberManagerData >.Instance.ClientST);

		_retryCount	= 0;
		// The first coin request at startup may report zero coins, so that one empty reply is
		// dropped silently instead of showing an error popup.
		_ignoreError	= true;
		_sponsorPayPlugin.RequestNewCoins();
	}


	#region Coin request events
	// This is our successful coin callback
	// See: http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_1_4_request_coin_delta
	public void OnSuccessfulCurrencyRequestReceived(SponsorPay.SuccessfulCurrencyResponse response)
	{
		if (response.DeltaOfCoins > 0)
		{
			Debug.Log("Coins received");

			// We got our coins! Yay! This is where we update our player record

			int coinsWon	= (int)response.DeltaOfCoins * SingletonAsset< FyberManagerData >.Instance._CoinsForVideo;

			SelfInstantiatingSingleton< PlayerProgress >.Instance.ChangeCoins(coinsWon, "RewardVideo");
			// Must save the game after changing PlayerProgress values so data arrives in client
			SaveGame.Instance.SaveAllGameData();

			LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon	= coinsWon;

			ShowSuccessfulRewardMessage();

			// After a real reward, any later empty reply counts as a failure again.
			_ignoreError	= false;
		}
		else
		{
			if (_ignoreError)
			{
				_ignoreError	= false;
				return;
			}
			

			// An empty reply right after a video may only mean the server has not caught up yet,
			// so it asks again while retries remain.
			if (_retryCount > 0)
			{
				Debug.Log("No coins yet, but retrying just in case");
				_retryCount--;
				
				_sponsorPayPlugin.RequestNewCoins();
			}
			else
			{
				Debug.Log("OnSuccessfulCurrencyRequestReceived: But no coins :(");
				SomethingWentWrong(ServiceReturnError.Other);
			}
		}
	}

	// This is our failed coins callback.
	// See: http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_1_4_request_coin_delta
	public void OnSPDeltaOfCoinsRequestFailed(SponsorPay.RequestError error)
	{
		// A failed request uses the same retry budget as an empty reply, so the two together never
		// exceed NUMBER_OF_RETRIES extra requests.
		if (_retryCount > 0)
		{
			Debug.Log("Failed coins request, but retrying just in case");
			_retryCount--;
			
			_sponsorPayPlugin.RequestNewCoins();
		}
		else
		{
			Debug.Log("Something went wrong requesting coins");
			SomethingWentWrong(ServiceReturnError.Other);
		}
	}
	#endregion

	#region MBE Calbacks
	// This is our MBE callback
	// Read more: http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_1_2_show_mbe_offers
	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		this._requestingOffer = false;
		this._offersAvailable = offersAvailable;
	}

	// Read more: http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_1_2_show_mbe_offers
	public void OnSPBrandEngageErrorReceived(string message)
	{
		this._requestingOffer = false;
		Debug.Log("Fyber Error: " + message);
		PrefabSingleton< BusyIndicator >.Instance.Hide();
	}

	// Finish event from MBE
	// Read more: http://docs.sponsorpay.com/docs/sponsorpay-unity-plugin-2.html#_1_3_detect_mbe_offer_completions
	public void OnMBEResultReceived(string message)
	{
		Debug.Log("Fyber Result: " + message);

		// Always re-check avaiblity now
		this._offersAvailable = false;

		// Fyber gives us this callback even when the back button is pressed to return to the game.
		// Anything other than CLOSE_FINISHED is treated as a failure.
		if (message != "CLOSE_FINISHED")
		{
			// Closing the video any other way, including with the back button, shows the error
			// popup, and no coins are requested here.
			SomethingWentWrong(ServiceReturnError.Other);
		}
		else
		{
			// A finished video earns its coins, asked for here (retried in the coin callbacks).
			_sponsorPayPlugin.RequestNewCoins();
		}
	}
	#endregion
	
	void Update()
	{
		// Check for downloaded MBE video offers
		if (!OfferAvailable && SelfInstantiatingSingleton< PlayerProgress >.Instance.TimeForNextVideoReward < System.DateTime.UtcNow && !this._requestingOffer)
		{
			// Don't check again until the server has had a chance to reply or the time between videos passes
			this._requestingOffer = true;

			// Pushing the next allowed time forward first means a request with no reply is retried
			// only after the cooldown.
			SelfInstantiatingSingleton< PlayerProgress >.Instance.TimeForNextVideoReward = System.DateTime.UtcNow.AddMinutes(SingletonAsset< FyberManagerData >.Instance._TimeBetweenVideosMins);

			// Call to request offers
			_sponsorPayPlugin.RequestBrandEngageOffers();
		}
	}


	void ShowSuccessfulRewardMessage()
	{
		Debug.Log("Show Success");
		// Show popup congratulating player on successfully watching a video
		if (SceneSingleton< FrontendScreenController >.Instance.CurrentScreenKey == "MainMenu"
		    || SceneSingleton< FrontendScreenController >.Instance.CurrentScreenKey == "Results")
		{
			SceneSingleton< FrontendScreenController >.Instance.DoTransition("VideoRewardPopup");
		}
		PrefabSingleton< BusyIndicator >.Instance.Hide();
	}

	public void ShowVideo()
	{
		LazilyCreatedSceneSingleton< DefferredCallbackManager >.EnsureInitialised();

		// Show the busy indicator while we try to show the video. This acts as a bandaid fix to avoid the user spamming the button
		PrefabSingleton< BusyIndicator >.Instance.Show(BusyIndicator.eStyle.FullOverlay);
		
		Debug.Log("Performing Online Check");

		// The video only starts after this server check succeeds, and any failure goes to the
		// error popup.
		new SimpleStringHttpServiceRequest(GameConfig.ServerAddress, "/battle-braves/check/", HttpMethod.GET){
			SkipSignatureVerificationForThisRequest = true,
			SuccessCallback = ShowVideoOnline,
			FailureCallback = SomethingWentWrong,
		}.Request();
	}

	void ShowVideoOnline(string response)
	{
		Debug.Log("Device is online, show video");

		// Tell Fyber we want to play a video
		// Set the retry count before making the request in case the editor finishes straight away

		_retryCount = NUMBER_OF_RETRIES;

		WA.video_reward_clicked();

		// Watching a video also restarts the cooldown before offers are requested again.
		SelfInstantiatingSingleton< PlayerProgress >.Instance.TimeForNextVideoReward = System.DateTime.UtcNow.AddMinutes(SingletonAsset< FyberManagerData >.Instance._TimeBetweenVideosMins);

		// Call to show available MBE video offers
		_sponsorPayPlugin.StartBrandEngage();
	}

	void SomethingWentWrong(ServiceReturnError error)
	{
		Debug.Log("Something went wrong, show error");
		// Show network error if we weren't able to start the video
		if (SceneSingleton< FrontendScreenController >.Instance.CurrentScreenKey == "MainMenu"
		    || SceneSingleton< FrontendScreenController >.Instance.CurrentScreenKey == "Results")
		{
			SceneSingleton< FrontendScreenController >.Instance.DoTransition("ErrorPopup");
		}
		PrefabSingleton< BusyIndicator >.Instance.Hide();
	}
	
	/// <summary>
	/// This coroutine grants one video reward after two seconds without calling the ad service.
	/// </summary>
	private System.Collections.IEnumerator TestSpinnerDelayCo()
	{
		yield return new WaitForSeconds(2);

		int coinsWon = SingletonAsset< FyberManagerData >.Instance._CoinsForVideo;

		SelfInstantiatingSingleton< PlayerProgress >.Instance.ChangeCoins(coinsWon, "RewardVideo");
		// Must save the game after changing PlayerProgress values so data arrives in client
		SaveGame.Instance.SaveAllGameData();

		LazilyCreatedSceneSingleton<RuntimeStats>.Instance._CoinsWon = SingletonAsset< FyberManagerData >.Instance._CoinsForVideo;
		
		ShowSuccessfulRewardMessage();
	}
}
