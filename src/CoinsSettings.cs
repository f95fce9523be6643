/*
 * Holds the coin economy values set in the inspector, exposed through a static Instance that Awake
 * assigns, so readers must not use Instance before this component has woken.
 */
using UnityEngine;

public class CoinsSettings : MonoBehaviour 
{
    private static CoinsSettings _instance;
    public static CoinsSettings Instance {get{return _instance;}}

    public int DefaultCoins;
    
    public int SecondChancePrice;
    public float SecondChancePriceMultiplyer;

    public int[] inAppCoins;
    public int[] inAppPrices;

    void Awake()
    {
        _instance = this;
    }
   

}
