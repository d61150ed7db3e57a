// Stand-in for the MoPub ads plugin: shows no ads; each call prints one line of what was asked.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
    public const string _bannerAdUnitId = "banner";
    public const string _interstitialOnStartId = "interstitial-start";
    public const string _interstitialOnSelectionId = "interstitial-selection";
    public const string _interstitialOnGpEndId = "interstitial-gameplay-end";
    // The PlayerPrefs key that a paid ad removal sets to 1.
    public const string _RemoveAdPrefs = "RemoveAds";

    public static void initBanner(string adUnitId, MoPubAdPosition position) => Console.WriteLine("ads: banner " + adUnitId + " at " + position);
    public static void loadAd(string adUnitId) => Console.WriteLine("ads: load " + adUnitId);
    public static void showBanner(string adUnitId) => Console.WriteLine("ads: show " + adUnitId);
    public static void hideBanner(string adUnitId) => Console.WriteLine("ads: hide " + adUnitId);
    public static void showAd(string adUnitId) => Console.WriteLine("ads: show " + adUnitId);
}
