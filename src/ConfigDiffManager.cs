using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using ZensaRex;

/// <summary>
/// Fetches A/B test settings, keeps the last good response on disk, and merges tweaks of running
/// experiments for ConfigDiffSystem.
/// </summary>
public class ConfigDiffManager : MonoBehaviour
{

    protected static ConfigDiffManager _instance = null;

    private static string USER_CONFIG_FILENAME = "ABConfig.json";

    private Action _callback;
    private bool _newConfig;
    Dictionary<string, object> _differencesDict = new Dictionary<string, object>();

    public static ConfigDiffManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ConfigDiffManager)) as ConfigDiffManager;
                if (_instance == null)
                {
                    _instance = new GameObject("ConfigDiffManager", typeof(ConfigDiffManager)).GetComponent<ConfigDiffManager>();
                    _instance.hideFlags = HideFlags.DontSave;
                    DontDestroyOnLoad(_instance);
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// This will login or create a new account, if needed, and request the AB test configuration
    /// </summary>
    public void LoginIfNeededAndDownloadConfig()
    {
        if (Identity.IsLoggedIn == false)
        {
            Identity.Login(() =>
            {
                DownloadConfig();
            }, null);
        }
        else
        {
            DownloadConfig();
        }
    }

    /// <summary>
    /// Once we've got an identity session token, request AB test configuration from server
    /// </summary>
    private void DownloadConfig()
    {
		if(string.IsNullOrEmpty(Identity.SessionToken))
		{
			Debug.Log("Not requesting AB config as we don't have an identity session token.");
			return;
		}

		// decode OS version for AB test requests
		string osVersion = "";
		// Expects text like "Android OS 7.1.2 ...", reduced to "7.1", or "7.0" if there is no
		// minor part; anything else is sent as "0.0".
		string[] osVersionArray = SystemInfo.operatingSystem.Split(' ');
		if(osVersionArray.Length >= 3)
		{
			if(osVersionArray[0] == "Android" || osVersionArray[0] == "iPhone")
			{
				if(osVersionArray[1] == "OS")
				{
					string fullOSVersion = osVersionArray[2];
					string[] orderedVersion = fullOSVersion.Split('.');

					if(orderedVersion.Length > 0)
					{
						osVersion = orderedVersion[0];
					}
					if(orderedVersion.Length > 1)
					{
						osVersion += "." + orderedVersion[1];
					}
					else
					{
						osVersion += ".0";
					}
				}
			}
		}

		if(string.IsNullOrEmpty(osVersion))
		{
			osVersion = "0.0"; 
		}

		Debug.Log("ConfigDiffStartupFlowStep::Start");


		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["X-Identity-Session-Token"] = Identity.SessionToken;

	string destinationURL = string.Format("/abquery/games/warriors-duel/versions/{0}/?tag-warriors_os_version={1}", GameConfig.FormattedForAnalytics, osVersion);

		SimpleStringHttpServiceRequest configDiffService = new SimpleStringHttpServiceRequest(GameConfig.ABConfigURL, destinationURL, HttpMethod.GET) {
			Headers = headers,
			SuccessCallback = DownloadedConfigSuccess,
			FailureCallback = Failure,
            FakeResponseDataObject = null, // Set this to the server's response type to receive a fake response object instead of invoking the actual service requests
			SkipSignatureVerificationForThisRequest = true
	};

		// Only errors thrown while sending the request fall back here; a server failure reaches
		// Failure instead.
		try
		{
			configDiffService.Request();
		}
		catch (Exception ex)
		{
			Debug.LogError("Caught Exception: " + ex);
			LoadPreviousConfig();
		}
    }

    void HandleCallback()
    {
        if(_callback != null)
            _callback();
    }

    /// <summary>
    /// Called when we have downloaded the latest AB test config from the server
    /// </summary>
    private void DownloadedConfigSuccess(string zTweakJSON)
    {
        Debug.Log("Success::Received ConfigDiff data:: " + zTweakJSON);

        // Only an answer that parses replaces the kept copy; otherwise the fallback runs the
        // callback.
        if (ParseConfig(zTweakJSON, false))
        {
            SaveConfig(zTweakJSON);
            HandleCallback();
        }
    }

    /// <summary>
    /// Called when AB test config request fails, so we'll take whatever config we had before
    /// </summary>
    private void Failure(ServiceReturnError returnStatus)
    {
        Debug.Log("Failed to get ConfigDiff data");
        
        LoadPreviousConfig();
    }

    /// <summary>
    /// Without a cached file the callback is never run.
    /// </summary>
    private void LoadPreviousConfig()
    {
        String json = LoadConfig(Application.persistentDataPath + "/" + USER_CONFIG_FILENAME);
        if (json != null)
        {
            // A kept copy that doesn't parse has already run the callback.
            if (ParseConfig(json, true))
                HandleCallback();
        }
    }


    private bool ParseConfig(string zTweakJSON, bool parsingBackup)
    {
        // Rebuilt from nothing each time, so experiments that are no longer active stop applying.
        _differencesDict = new Dictionary<string, object>();

        JsonFx.Json.JsonReaderSettings settings	    = new JsonFx.Json.JsonReaderSettings();
        JsonFx.Json.JsonReader jsonParser			= new JsonFx.Json.JsonReader(zTweakJSON, settings);
        Dictionary<string, object> outDict			= jsonParser.Deserialize(typeof(Dictionary<string, object>)) as Dictionary<string, object>;

        if (outDict == null)
        {
            Debug.LogError("Couldn't deserialise tweak data into Dictionary!");

            // if we're already parsing the previous backup, it's corrupted
            if (parsingBackup)
            {
                HandleCallback();
            }
            else
            {
                LoadPreviousConfig();
            }
            return false;
        }

        // Check State Key
        if(outDict.ContainsKey("stateKey"))
        {
            ZensaRexAnalytics.StateKey = (string)outDict["stateKey"];
        }
        // Every parsed config is new, so Update also applies experiments that have started since
        // the last one.
        _newConfig = true;

        // Check experiments
        if (outDict.ContainsKey("experiments"))
        {
            Debug.Log("...has experiments!");
            Dictionary<string, object>[] experimentsArray = outDict["experiments"] as Dictionary<string, object>[];
            if(experimentsArray != null)
            {
                foreach(Dictionary<string, object> experimentDict in experimentsArray)
                {
                    if(experimentDict != null)
                    {
                        string experimentUUID = experimentDict["experimentUUID"] as string;
                        string stateID = experimentDict["stateID"] as string;
                        bool hasStarted = false;
                        bool hasFinished = false;

                        DateTime? startTime = null;
						// A missing start means already started; a missing end means it never
						// finishes.
						if (experimentDict.ContainsKey("startTime") && experimentDict["startTime"] != null)
						{
							startTime = DateTime.Parse(experimentDict["startTime"] as string);
						}
						if (startTime.HasValue)
						{
							if (DateTime.Compare(DateTime.UtcNow, startTime.Value) >= 0)
							{
								hasStarted = true;
							}
						}
						else
						{
							hasStarted = true;
						}

                        DateTime? endTime = null;
						if (experimentDict.ContainsKey("endTime") && experimentDict["endTime"] != null)
						{
							endTime = DateTime.Parse(experimentDict["endTime"] as string);
						}
						if (endTime.HasValue)
						{
							if (DateTime.Compare(DateTime.UtcNow, endTime.Value) >= 0)
							{
								hasFinished = true;
							}
						}

                        Debug.Log(string.Format("Experiment {0} : {1}. Starts {2}, Ends {3} : Time now {4}", experimentUUID, stateID, startTime == null ? "N/A" : startTime.Value.ToString(), endTime == null ? "Never" : endTime.Value.ToString(), DateTime.UtcNow));

                        if(hasStarted && !hasFinished)
                        {
                            MergeDictionaries(ref _differencesDict, experimentDict["gameData"] as Dictionary<string, object>);
                        }
                        else
                        {
                            Debug.LogWarning("Not using experiment. Started=" + hasStarted + ", Finished=" + hasFinished);
                        }
                    }
                }
            }
        }     
        return true;
    }

    private void ApplyConfig()
    {
        ConfigDiffSystem.Instance.SetDifferencesDictionary(_differencesDict);
    }

    private void SaveConfig(string jsonString)
    {
        try
        {
            using (TextWriter tw = new StreamWriter(Application.persistentDataPath + "/" + USER_CONFIG_FILENAME))
            {
                tw.Write(jsonString);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Caught Exception: " + ex);
        }
    }

    private string LoadConfig(string filepath)
    {
        String json = null;
        if (File.Exists(filepath))
        {
            TextReader tr = new StreamReader(filepath);
            try
            {
                json = tr.ReadToEnd();
            }
            catch (Exception e)
            {
                Debug.Log("Failed to load config:" + filepath + " : " + e);
            }
            finally
            {
                tr.Close();
            }
        }
        return json;
    }

    /// <summary>
    /// Nested dictionaries merge key by key; any other value is replaced by the later experiment.
    /// </summary>
    private void MergeDictionaries(ref Dictionary<string, object> zOriginalDict, Dictionary<string, object> zNewDictionary)
    {
        if(zNewDictionary == null)
        {
            return;
        }

        foreach(KeyValuePair<string, object> keyValuePair in zNewDictionary)
        {
            if(!zOriginalDict.ContainsKey(keyValuePair.Key))
            {
                // This key doesn't exist in our tweak dictionary, so just add it and carry on!
                zOriginalDict[keyValuePair.Key] = keyValuePair.Value;
            }
            else
            {
                // This key already exists. Could it be some custom tweaking or are we overwriting it?
                Dictionary<string, object> originalDictionaryElement = zOriginalDict[keyValuePair.Key] as Dictionary<string, object>;

                if(originalDictionaryElement == null)
                {
                    // We just overwrite whatever's there
                    zOriginalDict[keyValuePair.Key] = keyValuePair.Value;
                }
                else
                {
                    Dictionary<string, object> newDictionaryElement = keyValuePair.Value as Dictionary<string, object>;
                    if(newDictionaryElement != null)
                    {
                        // Recurse! Merge the two new dictionaries!
                        MergeDictionaries(ref originalDictionaryElement, newDictionaryElement);
                    }
                    else
                    {
                        // BAD ERROR we're getting a new differences that isn't a dictionary, but is trying to overwrite a nested dictionary :S
                        Debug.LogError("Can't merge new element, it's not a dictionary : " + keyValuePair.Key + " : " + keyValuePair.Value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies and refreshes only while the Game scene shows the main menu, so values never change
    /// during a duel.
    /// </summary>
    void Update()
    {
        // Don't apply config under any other circumstances!
        if(Application.loadedLevelName == "Game" && SceneSingleton<FrontendScreenController>.Instance.CurrentScreenKey == "MainMenu")
        {
            if(_newConfig)
            {
                _newConfig = false;
                ApplyConfig();
            }
            else
            {
                if(PlayerProgress.Instance.TimeForNextABTestPull < DateTime.UtcNow)
                {
                    LoginIfNeededAndDownloadConfig();
                    // The next pull time is set at request time, so a failed download still waits
                    // the full interval.
                    PlayerProgress.Instance.TimeForNextABTestPull = DateTime.UtcNow.AddMinutes(SingletonAsset<GlobalGameSettings>.Instance._TimeBetweenABPullsMins);
                }
            }

        }
        
    }
}
