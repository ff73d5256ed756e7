// Stand-in for the ad network: no ads are shown. A rewarded video counts as watched to the end and
// raises callbackRewardedVideo with its reward type.
using System;
using UnityEngine;

public enum TypeReward
{
    Ruby
}

public class AdsService
{
    public static AdsService Instance { get; } = new AdsService();
    public static event Action<TypeReward> callbackRewardedVideo;

    public void ShowRewardedVideoAds(TypeReward typeReward) => callbackRewardedVideo?.Invoke(typeReward);
}

public static class AdUtils
{
    // False unless a test sets it.
    public static bool isRemoveAd;

    public static bool getIsRemoveAd() => isRemoveAd;
    public static void loadInterstitialAd() => Debug.Log("interstitial ad loaded");
}
