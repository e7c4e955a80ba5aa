/*
 * Drives one reusable confirmation dialog that shows either a single OK button or a Yes/No pair.
 * Each Show method fills the title and content texts, picks a button layout through OpenCWOk or
 * OpenCWYesNo, and then stores the actions to run. The layout helpers reset both callbacks, so
 * callbacks must be assigned after them. The button handlers close the window first and only then
 * run the stored callback, which lets a callback refill and reopen this same dialog. The
 * serializable CSInfo record holds two part names, combination names, a step and two destroy
 * flags.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The class is serializable and its fields public so Unity can store and edit them; both destroy
/// flags start true.
/// </summary>
[System.Serializable]
public class CSInfo
{
    public string m_Part1Name;
    public string m_Part2Name;

    public string[] m_CombiName;

    public int m_Step;

    public bool m_Destroy1 = true;
    public bool m_Destroy2 = true;

}

public class Window_CW : WindowBase
{
    public Text m_CWTitleText;
    public Text m_CWContent;

    public Text m_CWOKText;

    public Text m_CWYesText;
    public Text m_CWNoText;

    public GameObject m_CWYNGo;
    public GameObject m_CWOkGo;

    //动画弹出效果
    /// <summary>
    /// 缩放动画
    /// </summary>
    public RectTransform m_TweenTrans;

    /// <summary>
    /// 点击YES回调
    /// </summary>
    private Action m_YesCallback;

    /// <summary>
    /// 点击Cancel回调
    /// </summary>
    private Action m_CancelCallback;

    #region 按钮

    #region YES NO按钮

    /// <summary>
    /// Closing before invoking matters: ShowSkip's yes action may call Open() on this same window,
    /// and that would be undone if Close ran afterwards.
    /// </summary>
    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Close();
        if (m_YesCallback != null)
        {
            m_YesCallback();
        }
    }

    /// <summary>
    /// Mirrors Btn_CWYes for the No button; when no cancel action is set, the button only closes
    /// the dialog.
    /// </summary>
    public void Btn_CWCancel()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Close();
        if (m_CancelCallback != null)
        {
            m_CancelCallback();
        }
    }

    #endregion

    #endregion

    #region 得到文本

    private void OpenCWOk()
    {
        m_CWOKText.SetText(TextID.Ok);

        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);

        // Clearing here drops any action left from an earlier Show call, so callers must assign
        // new callbacks after this.
        m_YesCallback = m_CancelCallback = null;
    }

    private void OpenCWYesNo()
    {
        m_CWYesText.SetText(TextID.Ok);
        m_CWNoText.SetText(TextID.Cancel);

        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);

        m_YesCallback = m_CancelCallback = null;
    }

    #endregion

    #region ShowCW

    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);

        UIRoot.Instance.CloseLoading();

        OpenCWOk();
    }

    public void ShowSkip(int Num, Action YesCallBack, Action CancelCallBack = null)
    {
        m_CWTitleText.text = string.Empty;
        // The localized template's [consume] placeholder is replaced with Num; for example, Num 3
        // turns [consume] into 3.
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.skipTip).ToString()).Replace("[consume]", Num.ToString());

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // With at least 3 gold the caller's action runs; otherwise the dialog, already closed
            // by Btn_CWYes, is refilled with the not-enough prompt and reopened.
            if (GameDataManager.Gold >= 3)
            {
                YesCallBack();
            }
            else
            {
                m_CWTitleText.SetText(TextID.TipNotEnough);
                m_CWContent.SetText(TextID.ShopContent);

                OpenCWYesNo();
                Open();
                // Assigned after OpenCWYesNo, which also drops the caller's cancel action, so No
                // on the shop prompt only closes it.
                m_YesCallback = () =>
                {
                    WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
                };

                Debug.Log("金币不足");
            }
        };

        if (CancelCallBack != null)
        {
            // m_CancelCallback was just nulled by OpenCWYesNo, so += acts as a plain assignment.
            m_CancelCallback += CancelCallBack;
        }
    }

    public void ShowWatchTip(int Num, Action YesCallBack)
    {
        m_CWTitleText.SetText(TextID.WatchTipTitle);
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.WatchTip).ToString()).Replace("[consume]", Num.ToString());

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // YesCallBack runs only when UseTip(Num) returns true; on false the dialog just stays
            // closed.
            if (GameDataManager.UseTip(Num))
            {
                YesCallBack();
            }
        };
    }

    public void ShowReward(int Num)
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.ADReward).ToString()).Replace("[num]", Num.ToString());

        OpenCWOk();
    }

    /// <summary>
    /// 看广告领金币确认弹框
    /// </summary>
    public void ShowADConfirm()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.ADReWardTip).ToString()).Replace("[num]", AppConst.AdReward.ToString());

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // The reward is granted inside the ad result callback, so nothing changes when isSucc
            // is false.
            AdManager.Instance.ShowRewardAd((isSucc) =>
            {
                if (isSucc)
                {
                    GameDataManager.Gold += AppConst.AdReward;
                    GameDataManager.AdCount += 1;
                    // OpenWindow returns the window instance, which is used here to refresh the
                    // gold shown in the bag and the store after the increase.
                    Window_Bag bag = WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
                    bag.RefreshGoldCount();

                    Window_Store store = WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
                    store.RefreshGoldCount();
                    Debug.Log("GameDataManager.AdCount" + GameDataManager.AdCount);
                    Debug.Log("视频观看成功");

                }
            });
        };
    }

    public void ShowADMaxConfirm()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdEnough);

        OpenCWYesNo();
        OpenCWOk();
    }

    public void WatchADSkip(Action YesSkip)
    {
        m_CWTitleText.text = string.Empty;
        // The content is looked up by the literal key "162" instead of a TextID value.
        m_CWContent.text = LanguageManager.Instance.GetText("162");
        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // YesSkip runs only after a successful reward ad.
            AdManager.Instance.ShowRewardAd((isSucc) =>
                {
                    if (isSucc)
                    {
                        YesSkip();
                        Debug.Log("跳过成功");
                    }
                });

        };
    }

    public void ShowAdNotReady()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.LoadingAd);

        OpenCWOk();
    }

    public void ShowAppraiseConfirm()
    {
        m_CWTitleText.SetText(TextID.Evaluate);
        m_CWContent.SetText(TextID.EvaluateGetTip);
        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // Opens AppConst.LikeUrl, then grants the AppConst.Evaluate reward through RewardTip
            // and sets IsApprise right away, without waiting on the opened page.
            Application.OpenURL(AppConst.LikeUrl);
            GameDataManager.RewardTip(AppConst.Evaluate);
            GameDataManager.IsApprise = true;
        };
    }

    public void BackToStartConfirm()
    {
        m_CWTitleText.SetText(TextID.WatchTipTitle);
        m_CWContent.SetText(TextID.BackToStartContent);

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            GameManager.Instance.BackToStart();
        };
    }

    public void BackToHome()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.BackToStartContent);

        OpenCWYesNo();
        // Both buttons set the time scale back to 1, so whichever one closes the dialog, game time
        // resumes at normal speed.
        m_YesCallback = () =>
        {
            GameManager.Instance.BackToStart();
            GameManager.Instance.GameTimeScale(1);
        };
        m_CancelCallback = () =>
        {
            GameManager.Instance.GameTimeScale(1);
        };
    }

    public void GoShop()
    {
        m_CWTitleText.SetText(TextID.TipNotEnough);
        m_CWContent.SetText(TextID.ShopContent);

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        };
    }

    public void GoShopYes(Action CloseCallBack)
    {
        m_CWTitleText.SetText(TextID.TipNotEnough);
        m_CWContent.SetText(TextID.ShopContent);

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            Window_Store window = WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
            // Hands the caller's action to the store through its m_CloseCallBack field.
            window.m_CloseCallBack = CloseCallBack;
        };
    }

    public void TipsGoShop()
    {
        m_CWTitleText.SetText(TextID.TipNotEnough);
        m_CWContent.SetText(TextID.ShopContent);

        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // The already-bought tip window is closed before the store opens.
            var window = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
            window.Close();
            WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        };
    }
    #endregion 
}
