/*
 * Shows one interstitial from the first network with an ad ready, checking Chartboost, then Unity
 * Ads, then Vungle, and resets skaitliukas to zero whether or not any ad was shown.
 */
using UnityEngine;

public class Waterfall : MonoBehaviour
{
    public static int skaitliukas;        // Games started since the last interstitial
    public static bool applovinReward;    // AppLovin has a rewarded video ready

    public static void showInterstitial()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        else if (UnityEngine.Advertisements.Advertisement.isReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        else if (VungleAndroid.isVideoAvailable())
        {
            VungleAndroid.playAd();
        }
        skaitliukas = 0;
    }
}
