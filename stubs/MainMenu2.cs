// Stand-in for the ad component on the object tagged "Ads": no ad network here, each call prints what it would show or load.
using UnityEngine;

public class MainMenu2 : MonoBehaviour
{
    public void ShowBanner() => Debug.Log("Ads: banner shown");

    public void LoadReWardAds() => Debug.Log("Ads: rewarded ad loaded");

    public void ShowInterstitial() => Debug.Log("Ads: interstitial shown");

    public void PreloadOrShowRewardedInterstitial() => Debug.Log("Ads: rewarded interstitial shown");
}
