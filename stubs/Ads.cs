// Stand-ins for the ad SDKs: Chartboost (ChartboostSDK), Unity Ads (UnityEngine.Advertisements) and Vungle
// (VungleAndroid). No network is reached: none of them ever has an ad ready, and no impression is visible.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
        public static readonly CBLocation ItemStore = new CBLocation();
    }

    // The SDK's object, which its scene holds, lives across scene loads.
    public class Chartboost : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public static bool isImpressionVisible() => false;
        public static bool hasRewardedVideo(CBLocation location) => false;
        public static bool hasInterstitial(CBLocation location) => false;
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost interstitial");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isReady(string zoneId = null) => false;
        public static void Show(string zoneId = null) => Console.WriteLine("Unity Ads interstitial");
    }
}

public static class VungleAndroid
{
    public static bool isVideoAvailable() => false;
    public static void playAd() => Console.WriteLine("Vungle interstitial");
}
