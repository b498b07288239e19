/*
 * Starts the Adjust SDK when this object wakes, keeps the object alive across scene loads, and
 * handles each attribution change the SDK reports. On a change it replaces null fields with empty
 * strings, logs them and forwards them to WA.affiliate_source. A PlayerPrefs flag marks whether
 * this is the first attribution received on this install.
 */
using com.adjust.sdk;
using UnityEngine;
using System.Text;

[RequireComponent(typeof(Adjust))]
public class InitialiseAdjust : MonoBehaviour {

    void Awake()
    {
        // Keep Adjust GameObject between scene loads.
        DontDestroyOnLoad(gameObject);

        // Normal config.
        string appToken = "YOUR_ADJUST_APP_TOKEN";
        AdjustEnvironment environment = AdjustEnvironment.Sandbox;
        environment = AdjustEnvironment.Production;

        AdjustLogLevel logLevel = AdjustLogLevel.Verbose;
        logLevel = AdjustLogLevel.Assert;

        AdjustConfig adjustConfig = new AdjustConfig(appToken, environment);
        adjustConfig.setLogLevel(logLevel);
        adjustConfig.setEventBufferingEnabled(false);
        adjustConfig.setAttributionChangedDelegate(this.responseDelegate, "Adjust");

        // Initialise the SDK.
        Adjust.start(adjustConfig);

    }

    void responseDelegate(AdjustAttribution responseData)
    {
        string trackerName = string.Empty;
        // Each attribution field may be null; using empty strings instead keeps the log lines and
        // the forwarded arguments non-null.
        if (responseData.trackerName != null)
        {
            trackerName = responseData.trackerName;
        }

        string trackerToken = string.Empty;
        if (responseData.trackerToken != null)
        {
            trackerToken = responseData.trackerToken;
        }

        string network = string.Empty;
        if (responseData.network != null)
        {
            network = responseData.network;
        }

        string campaign = string.Empty;
        if (responseData.campaign != null)
        {
            campaign = responseData.campaign;
        }

        string adgroup = string.Empty;
        if (responseData.adgroup != null)
        {
            adgroup = responseData.adgroup;
        }

        string creative = string.Empty;
        if (responseData.creative != null)
        {
            creative = responseData.creative;
        }

        StringBuilder str = new StringBuilder();
        str.AppendLine("Ajust : Attribution changed!");
        str.AppendLine("Ajust :   trackerName " + trackerName);
        str.AppendLine("Ajust :   trackerToken " + trackerToken);
        str.AppendLine("Ajust :   network " + network);
        str.AppendLine("Ajust :   campaign " + campaign);
        str.AppendLine("Ajust :   adgroup " + adgroup);
        str.AppendLine("Ajust :   creative " + creative);

        Debug.Log(str.ToString());

        // A missing FirstInstall key reads as 0, so the first callback after install reports a new
        // install. The key is then set to 1, so every later callback reports false.
        var isNewInstall = (PlayerPrefs.GetInt("FirstInstall", 0) == 0);

        WA.affiliate_source(trackerToken, trackerName, network, isNewInstall, campaign, adgroup, creative, null);

        if (isNewInstall)
        {
            PlayerPrefs.SetInt("FirstInstall", 1);
            // Saved at once so the flag is on disk even if the app closes before PlayerPrefs would
            // otherwise be written.
            PlayerPrefs.Save();
        }
    }
}
