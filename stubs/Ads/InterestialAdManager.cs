// A stand-in for the rewarded video SDK (not the real package): no ad service is reached, so no
// ad is ever available and asking to show one ends at once without an ad watched.
using System;
using UnityEngine;

public class InterestialAdManager
{
    static readonly InterestialAdManager _instance = new InterestialAdManager();

    public static InterestialAdManager Instance
    {
        get { return _instance; }
    }

    public bool IsAdAvailable
    {
        get { return false; }
    }

    public void ShowAd(Action<AdShowResult> onDone)
    {
        Debug.Log("ads: no video ad to show");
        onDone(AdShowResult.Failed);
    }
}
