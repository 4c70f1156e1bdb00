// Stand-in for the AdMob banner and interstitial service: each call is printed as an `ad:` line;
// nothing shows while PlayerPrefs RemoveAds > 0.
using UnityEngine;

public class AdmobAds
{
    public static AdmobAds Ads = new AdmobAds();

    void Show(string call)
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0) Engine.Print("ad: " + call);
    }

    public void ShowTopCentreBanner() => Show("ShowTopCentreBanner");

    public void RemoveTopCentreBanner() => Show("RemoveTopCentreBanner");

    public void ShowBottomCentreBanner() => Show("ShowBottomCentreBanner");

    public void RemoveBottomCentreBanner() => Show("RemoveBottomCentreBanner");

    public void ShowInterstitial() => Show("ShowInterstitial");

    public void LevelCompleteOrPauseAdsCall() => Show("LevelCompleteOrPauseAdsCall");

    public void LevelFailedAdsCall() => Show("LevelFailedAdsCall");
}
