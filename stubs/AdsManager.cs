// Stand-in for the game's ad service: no ad network is called; each call logs the ad it stands for.
// Instance is always there, also after a scene load.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowInterstitial() => Debug.Log("Ad: interstitial");
    public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp() => Debug.Log("Ad: pause");
    public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial() => Debug.Log("Ad: level complete");
    public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp() => Debug.Log("Ad: level failed");
}
