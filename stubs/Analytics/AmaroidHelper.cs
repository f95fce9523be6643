// A stand-in for the analytics SDK (not the real package): events are logged, not sent.
using UnityEngine;

public class AmaroidHelper
{
    static readonly AmaroidHelper _instance = new AmaroidHelper();

    public static AmaroidHelper Instance
    {
        get { return _instance; }
    }

    public void IAP(string itemId)
    {
        Debug.Log("analytics: IAP " + itemId);
    }
}
