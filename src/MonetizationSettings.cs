using UnityEngine;
using GoogleMobileAds;

/// <summary>
/// Holds the ad unit keys for each platform as an editor asset.
/// </summary>
[CreateAssetMenu(fileName = "MonetizationSettings", menuName = "MonetizationSettings")]
public class MonetizationSettings : ScriptableObject
{

    //android or ios settings but everyone can use all the keys if 
    // has to add any other platform than create there own fields here and 
    // add there platform defination in appropiate key 

    [Header("ANDROID MONETIZATION KEYS")]
    public string InterstitialKey;

    public string RewardVideoKey;

    public string BannerKey;

    [Header("iOS MONETIZATION KEYS")]
    public string InterstitialKeyiOs;

    public string RewardVideoKeyiOs;

    public string BannerKeyiOs;

  
}
