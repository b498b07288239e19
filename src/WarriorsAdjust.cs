/*
 * Static helpers that send events, with or without revenue, to the Adjust SDK and read the Android
 * advertising ID through Java interop.
 */
using UnityEngine;
using com.adjust.sdk;

public class WarriorsAdjust : MonoBehaviour {

    private static string _IDFA;

    public static string _FBConnectToken = "FB_CONNECT_EVENT_TOKEN";
    public static string _FirstTimeSaleToken = "FIRST_TIME_SALE_EVENT_TOKEN";
    public static string _TutorialCompleteToken = "TUTORIAL_COMPLETE_EVENT_TOKEN";

    public static void SendAdjustPurchaseEvent(string eventname, double value, string currency)
    {
        // The event name is passed to AdjustEvent as its event token.
        AdjustEvent adjustEvent = new AdjustEvent(eventname);
        adjustEvent.setRevenue(value, currency);
        Adjust.trackEvent(adjustEvent);
    }

    public static void SendAdjustEvent(string eventname)
    {
        AdjustEvent adjustEvent = new AdjustEvent(eventname);
        Adjust.trackEvent(adjustEvent);
    }

    public static string GetIDFA()
    {
        // The ID is fetched once and cached. A null result from getId leaves the cache empty, so
        // the next call queries again.
        if (_IDFA == null)
        {
            // Gets the current Android activity through UnityPlayer to obtain the application
            // context that the Google Play services AdvertisingIdClient needs.
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivityObject = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");    // Get the reference for the main activity
            AndroidJavaObject context = currentActivityObject.Call<AndroidJavaObject>("getApplicationContext");    // From the activity reference get the application context

            AndroidJavaClass advertisingIdClientClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
            AndroidJavaObject infoObject = advertisingIdClientClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", context);

            _IDFA = infoObject.Call<string>("getId");
        }

        return _IDFA;
    }
}
