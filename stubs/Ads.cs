// Stand-ins for the ad networks: admob (Admob, AdSize, AdPosition), StartApp (StartAppWrapper),
// Heyzap (HZInterstitialAd), AppLovin and Unity Ads (UnityEngine.Advertisements.Advertisement).
// There is no network here, so no interstitial or video is ever ready; each call that shows or
// removes something prints one line "ad: NETWORK CALL [NAME]".
using System;

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0);
        public AdSize(int width, int height) { }
    }

    public enum AdPosition { TOP_CENTER, MIDDLE_RIGHT }

    public class Admob
    {
        static readonly Admob instance = new Admob();

        public static Admob Instance() { return instance; }
        public bool isInterstitialReady() { return false; }
        public void showInterstitial() { Console.WriteLine("ad: admob showInterstitial"); }
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) { Console.WriteLine("ad: admob showBannerRelative " + instanceName); }
        public void showNativeBannerRelative(AdSize size, AdPosition position, int marginY, string unitId, string instanceName) { Console.WriteLine("ad: admob showNativeBannerRelative " + instanceName); }
        public void removeBanner(string instanceName) { Console.WriteLine("ad: admob removeBanner " + instanceName); }
        public void removeNativeBanner(string instanceName) { Console.WriteLine("ad: admob removeNativeBanner " + instanceName); }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() { }
        public static void showSplash() { Console.WriteLine("ad: StartApp showSplash"); }
        public static void showAd() { Console.WriteLine("ad: StartApp showAd"); }
    }
}

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static bool IsAvailable() { return false; }
        public static void Show() { Console.WriteLine("ad: Heyzap Show"); }
    }
}

public static class AppLovin
{
    public static bool HasPreloadedInterstitial() { return false; }
    public static void ShowInterstitial() { Console.WriteLine("ad: AppLovin ShowInterstitial"); }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId) { }
        /// <summary>
        /// IsReady gives false here for every placement, unlike Unity Ads, which gives true once an
        /// ad for that placement has loaded.
        /// </summary>
        public static bool IsReady(string placementId = null) { return false; }
        public static void Show(string placementId) { Console.WriteLine("ad: UnityAds Show " + placementId); }
    }
}
