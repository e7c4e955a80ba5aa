// Stand-in for the Norvario ad and in-app purchase SDK: there is no ad network and no store here.
// No reward ad is ever ready unless a test's own call loads one; banners and interstitials show
// nothing.
using System;
using UnityEngine.UI;

public enum IAPTYPE { GoogleAndIos }

public class NorvarioSDK
{
    static NorvarioSDK m_Instance;
    public static NorvarioSDK Instance { get { if (m_Instance == null) m_Instance = new NorvarioSDK(); return m_Instance; } }

    bool m_RewardAdLoaded;
    internal int m_InterstitialRequests;

    public void Init(Canvas canvas, IAPTYPE iapType, bool debug) { }

    /// <summary>For tests only: one reward ad becomes ready, as if the ad network had sent one.</summary>
    public void LoadRewardAdForTest() { m_RewardAdLoaded = true; }

    public bool IsRewardAdReady() { return m_RewardAdLoaded; }

    /// <summary>Shows the ready reward ad, watched to its end; with none ready it reports not watched.</summary>
    public void ShowRewardAd(Action<bool> onClosed)
    {
        bool watched = m_RewardAdLoaded;
        m_RewardAdLoaded = false;
        onClosed(watched);
    }

    /// <summary>Returns whether an interstitial was shown: never, here.</summary>
    public bool ShowInterstitialAd() { m_InterstitialRequests++; return false; }

    public void ShowBannerAd() { }

    public void HideBannerAd() { }
}
