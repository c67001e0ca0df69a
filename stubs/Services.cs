// Stand-ins for the ad network, the analytics service and the in-app billing store. No video or ad
// is shown and nothing is sent: each call prints a line.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public class GVAdsManager : Analytics.MonoSingleton<GVAdsManager>
{
    public static GVAdsManager instance { get { return Instance; } }

    public enum GVCBLocation { PlayBtn, Pause }

    /// <summary>network is the result string, such as "incentivized_result_complete".</summary>
    public delegate void OnRewardedComplete(string network, string callback);

    public void RequestInterstitial() { Console.WriteLine("Ads: interstitial requested"); }
    public void RequestRewardedVideo() { Console.WriteLine("Ads: rewarded video requested"); }
    public void ShowInterstitial() { Console.WriteLine("Ads: interstitial shown"); }
    public void showChartboostInterstitial(GVCBLocation location) { Console.WriteLine("Ads: interstitial shown at " + location); }

    /// <summary>Reports a completed video at once.</summary>
    public void ShowRewardedVideo(OnRewardedComplete onComplete)
    {
        Console.WriteLine("Ads: rewarded video shown");
        onComplete("incentivized_result_complete", "");
    }
}

public class GVAnalyticsManager : Analytics.MonoSingleton<GVAnalyticsManager>
{
    public static GVAnalyticsManager instance { get { return Instance; } }

    public enum GVAnalyticsEvent { PlayBtn, RateUsBtn, RateUsYes, RateUsNo, PlayerSelect, PlayerPurchased, LevelComplete, LevelFailed }

    public void LogEvent(GVAnalyticsEvent e) { LogEvent(e.ToString()); }
    public void LogEvent(GVAnalyticsEvent e, int value) { LogEvent(e + " " + value); }
    public void LogEvent(string e) { Console.WriteLine("Analytics: " + e); }
}

/// <summary>The in-app billing store: it declines every purchase.</summary>
public static class Store
{
    /// <summary>Set by a test's own call only.</summary>
    internal static bool acceptsForTest;

    public static bool Purchase(string product)
    {
        Console.WriteLine("Store: " + product + (acceptsForTest ? " bought" : " declined"));
        return acceptsForTest;
    }
}
