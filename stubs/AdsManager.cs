// Stand-in for the ad service (not rebuilt): it prints what would show.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void HideBannerAd() => Debug.Log("Ad: banner hidden");

    public void ShowInterstitialAd() => Debug.Log("Ad: interstitial shown");
}
