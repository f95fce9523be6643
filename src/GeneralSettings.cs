/*
 * Holds inspector-set links and contact settings plus one StoreSpecificSettings entry per store,
 * reachable through the static Instance that Awake assigns. StoreSpecificSetting picks the entry
 * matching the running store. The two rate methods open a store page through an Android intent
 * started from the current activity.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreSpecificSettings
{
    public Stores store;
    public string storeUrl;
    public string visitOurGamesUrl;
    public string ratePageUrl;
    public bool supportAdad;
}

public class GeneralSettings : MonoBehaviour
{
    private static GeneralSettings _instance;
    public static GeneralSettings Instance { get { return _instance; } }


    public StoreSpecificSettings[] storeSpecificSettings;
    StoreSpecificSettings storeSpecificSetting;


    public string facebookUrl;
    public string instagramUrl;
    public string telegramUrl;

    public string InfoFileUrl;

    public string SupportEmail;

    public string ErrorEmailSubject;
    public string ContactEmailSubject;


    public float OtherGamesShowTime;


    void Awake()
    {
        _instance = this;
    }


    

    /// <summary>
    /// Looks the entry up lazily on first read and caches the first match for GameController's
    /// store. When none matches it logs an error and returns null, and because nothing was cached
    /// the search runs again on the next read.
    /// </summary>
    public StoreSpecificSettings StoreSpecificSetting
    {
        get
        {
            if(storeSpecificSetting == null)
            {
                for (int i = 0; i < storeSpecificSettings.Length; i++)
                {
                    if(storeSpecificSettings[i].store == GameController.Instance.store)
                    {
                        storeSpecificSetting = storeSpecificSettings[i];
                        break;
                    }
                }

                if(storeSpecificSetting == null)
                {
                    Debug.LogError("No Store Specific Settings for "+GameController.Instance.store + " in general settings",this);
                }
            }

            return storeSpecificSetting;
        }
    }


    /// <summary>
    /// Only one store value is handled. For it, the store's rate page URL is parsed into a URI,
    /// wrapped in an Intent with the edit action, and started from the player's current activity;
    /// every other store does nothing. This relies on Android Java interop, so it only works on an
    /// Android device.
    /// </summary>
    public void OpenRateWindow()
    {
        Stores store = GameController.Instance.store;

        switch (store)
        {
            case Stores.Cafebazaar:
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", Instance.StoreSpecificSetting.ratePageUrl); 
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.intent.action.EDIT", uriObject);
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); 
                currentActivity.Call("startActivity", intentObject); 


                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the same intent as OpenRateWindow, but with a URI formed from a fixed scheme prefix
    /// and the given bundle id, regardless of store.
    /// </summary>
    public void OpenRatePage(string bundleId)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id="+bundleId); 
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.intent.action.EDIT", uriObject);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); 
        currentActivity.Call("startActivity", intentObject); 
    }
}
