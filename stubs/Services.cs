// Plain stand-ins for the services the game talks to: AdMob ads (AdmobAd, AdmobAdLib), Google Play
// billing (BillingManager), Google Analytics, the rating dialogue (RateMePlugin), the studio's push
// news (ObtavelPushService), and the namespaces only named in usings (GoogleMobileAds.Api,
// GooglePlusAndroid). Nothing is sent anywhere: what a player would see is printed as one line.
using UnityEngine;

namespace AdmobAd
{
    public enum AdLayout { Top_Centered, Bottom_Centered }
}

namespace AdmobAdLib
{
    public static class AdmobAdAgent
    {
        public delegate void AdEvent();
        public static event AdEvent OnDismissScreenInterstitial;
        internal static void DismissInterstitial() => OnDismissScreenInterstitial?.Invoke();
    }

    /// <summary>An interstitial shown is closed at once; after DisableAllAds nothing shows.</summary>
    public class AdmobManager
    {
        public static AdmobManager Instance { get; private set; } = new AdmobManager();
        public bool isAdvertsDisabled { get; private set; }
        public AdmobAd.AdLayout BannerAdPosition { get; private set; } = AdmobAd.AdLayout.Bottom_Centered;
        bool banner_shown;

        internal static void Reset() => Instance = new AdmobManager();

        public void Init() { }
        public void LoadBanner(bool show) { }

        public bool ShowInterstitial()
        {
            if (isAdvertsDisabled) return false;
            Debug.Log("[ad] interstitial shown");
            AdmobAdAgent.DismissInterstitial();
            return true;
        }

        public void ShowBanner()
        {
            if (isAdvertsDisabled || banner_shown) return;
            banner_shown = true;
            Debug.Log("[ad] banner shown at " + BannerAdPosition);
        }

        public void HideBanner()
        {
            if (!banner_shown) return;
            banner_shown = false;
            Debug.Log("[ad] banner hidden");
        }

        public void RepositionBanner(AdmobAd.AdLayout layout)
        {
            BannerAdPosition = layout;
            if (banner_shown) Debug.Log("[ad] banner moved to " + layout);
        }

        public void DisableAllAds()
        {
            HideBanner();
            isAdvertsDisabled = true;
        }
    }
}

/// <summary>Knows no purchase: the player has paid for nothing.</summary>
public class BillingManager
{
    public static BillingManager Instance { get; } = new BillingManager();
    public void MapSKU() { }
    public void Init() { }
}

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance { get; } = new GoogleAnalytics();
    public void LogScreen(string title) => Debug.Log("[analytics] screen " + title);
    public void LogEvent(string category, string action, string label, long value) => Debug.Log($"[analytics] event {category} {action} {label} {value}");
}

namespace RateMePlugin
{
    /// <summary>Asks once: the dialogue appears the first time, remembered in PlayerPrefs.</summary>
    public class RateMeModule
    {
        public static RateMeModule Instance { get; } = new RateMeModule();

        public bool ShowDialogue(bool rate_button, bool never_button)
        {
            if (PlayerPrefs.HasKey("rate_me_asked")) return false;
            PlayerPrefs.SetInt("rate_me_asked", 1);
            Debug.Log("[rate] rating dialogue shown");
            return true;
        }
    }
}

public static class ObtavelPushService
{
    /// <summary>Set by the host when it has news to hand over.</summary>
    public static bool news;
    public static bool AreNewsAvailable() => news;
}

namespace GoogleMobileAds.Api { public static class NamespaceOnly { } }
namespace GooglePlusAndroid { public static class NamespaceOnly { } }
