using System;
using UnityEngine;

/// <summary>
/// The game's ad rules over the ad SDK; lives on the GameManager object.
/// </summary>
public class AdManager : MonoBehaviour
{
    private static AdManager m_Instance;

    public static AdManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<AdManager>();
            }

            return m_Instance;
        }
    }

    //上次插屏广告的时间
    private float m_LastInterstitialTime;
    //是否刚显示过全屏广告，广告关闭后的恢复不弹暂停界面
    private bool m_FullScreenAdShown;

    public void ShowBannerAd(bool IsTop)
    {
        NorvarioSDK.Instance.ShowBannerAd();
    }

    public void HideBannerAd()
    {
        NorvarioSDK.Instance.HideBannerAd();
    }

    public void ShowClueAd(bool IsTop)
    {
        NorvarioSDK.Instance.ShowBannerAd();
    }

    public void HideClueAd()
    {
        NorvarioSDK.Instance.HideBannerAd();
    }

    /// <summary>
    /// Shows an interstitial only when ads are on and AppConst.NormalAdCd seconds have passed
    /// since the last one.
    /// </summary>
    public void ShowInterstitialAd_WaitTime(bool IsForce)
    {
        if (!GameDataManager.IsShowAd || Time.time - m_LastInterstitialTime < AppConst.NormalAdCd)
        {
            return;
        }
        m_LastInterstitialTime = Time.time;
        m_FullScreenAdShown = NorvarioSDK.Instance.ShowInterstitialAd();
    }

    public bool IsRewardAdOk()
    {
        return NorvarioSDK.Instance.IsRewardAdReady();
    }

    /// <summary>
    /// CallBack gets true only for an ad watched to the end; with none ready it gets false and the
    /// not-ready notice opens.
    /// </summary>
    public void ShowRewardAd(Action<bool> CallBack, bool IsForce = false)
    {
        if (!IsRewardAdOk())
        {
            CallBack(false);
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady();
            return;
        }
        m_FullScreenAdShown = true;
        NorvarioSDK.Instance.ShowRewardAd(CallBack);
    }

    /// <summary>
    /// False once for the resume that follows a full-screen ad.
    /// </summary>
    public bool CanShowPause()
    {
        bool l_CanShow = !m_FullScreenAdShown;
        m_FullScreenAdShown = false;
        return l_CanShow;
    }
}
