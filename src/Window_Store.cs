/*
 * Ad cooldown state lives in GameDataManager.AdCount and in the PlayerPrefs string "AdCellTime",
 * which holds the local-clock seconds since 1970 when the cooldown began, or "0" when none is
 * running. Open starts or resumes the one-hour countdown and sets m_WaitTime, Update redraws the
 * remaining time and resets both values when it reaches zero, and Btn_WatchAd raises AdCount after
 * each successful ad. Close restores the time scale and runs the close callback once.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店界面
/// Store window: gold display, rewarded ads capped at 20 with a one-hour cooldown, and the
/// rating buttons. It pauses game time while open.
/// </summary>
public class Window_Store : WindowBase//商店界面
{
    public Text m_Title;
    public Text[] m_Prices;
    public Text m_Gold;
    public Text[] m_TipNum;

    public GameObject m_WatchAdGo;//故事广告对象
    public GameObject m_TapLikeGo;//喜爱商店TAP模式
    public GameObject m_GoogleLikeGo;//喜爱商店安卓国外模式
    public GameObject WaitPop;    //等待界面

    public Text TapWatchText;
    public Text TapLikeText;
    public Text GoogleWatchText;
    public Text GoogleLikeText;
    private string[] m_ProductNames;//商品名称
    public System.Action m_CloseCallBack;


    private float m_LeaveTime = 0f;//离开本界面的时间
    /// <summary>
    /// Remaining seconds as computed by Open; Update counts down only while this is positive and
    /// sets it to 0 on reset.
    /// </summary>
    private int m_WaitTime = 0;//提示解锁等待时间
    public Text m_AdCeiling;//提示等待信息
    public Text m_WaitText;//等待时间文本
    private bool isRun;
    public Text m_Preferential;

    static Action<bool> ok;
    private void Update()
    {
        UpdateOneTime();
    }
    private void UpdateOneTime()
    {
        // Runs every frame, but only while the cap is reached and Open has started a countdown;
        // the reset ends the countdown, so a later cap waits for Open to start a new one.
        if (GameDataManager.AdCount >= AppConst.AdMaxCount && m_WaitTime > 0)
        {
            // Local-clock seconds since 1970, the same basis Open uses when it stores AdCellTime.
            // Example: stored T and now T+600 give passTime 600 and countDown 3000, shown as
            // 00:50:00.
            long timeStamp = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds; // 相差秒数
            long AdCellTime = long.Parse(PlayerPrefs.GetString("AdCellTime", "0"));
            int passTime = (int)(timeStamp - AdCellTime);
            int countDown = 3600 - passTime;//倒计时
            if (countDown <= 0)
            {
               // Storing "0" instead of deleting the key sends Open into its AdCellTime <= 0
               // branch, which starts a fresh hour the next time the cap is reached.
               PlayerPrefs.SetString("AdCellTime", "0");
               GameDataManager.AdCount = 0;
               m_WaitTime = 0;
            }
            else {
                TimeSpan timespan = new TimeSpan(0, 0, 0, countDown);
                if (m_WaitText != null)
                {
                    // A TimeSpan pattern needs its colons escaped; hh stays under 24 since countDown
                    // never exceeds 3600.
                    m_WaitText.text = string.Format("{0:hh\\:mm\\:ss}", timespan);
                }
            }
        }
    }
    /// <summary>
    /// Starts at -1; Open sets the title whenever the saved language differs from this value.
    /// </summary>
    private int m_NowLanguage = -1;//当前语言状态
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Gold text is filled at init and again on every Open and Close.
        RefreshGoldCount();
    }


    //打开本界面时刷新文本和广告等待时间
    public override void Open()
    {
        base.Open();
        Debug.Log("GameDataManager.IsAppriseLoading    " + GameDataManager.IsAppriseLoading);
        //文本

        TapWatchText.text = LanguageManager.Instance.GetText("143");
        TapLikeText.text= LanguageManager.Instance.GetText("138");
        GoogleWatchText.text = LanguageManager.Instance.GetText("143");
        GoogleLikeText.text = LanguageManager.Instance.GetText("138");
        m_Preferential.text = LanguageManager.Instance.GetText("179");
        //显示或者隐藏喜爱按钮,建议
        ShowOrHiddenLikeButton();
        //刷新一下金币
        RefreshGoldCount();
        if (m_NowLanguage != GameDataManager.Language)
        {
            m_Title.SetText(TextID.Store);
        }


      
        //如果达到广告上限
        if (GameDataManager.AdCount >= AppConst.AdMaxCount)
        {
            //取出那个数值如果有
            if (PlayerPrefs.HasKey("AdCellTime"))
            {
                Debug.Log("已有");
                long AdCellTime = long.Parse(PlayerPrefs.GetString("AdCellTime", "0"));
                long timeStamp = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds; // 相差秒数

                // A stored value of 0 or less means no countdown is running, so one starts now
                // with the full 3600 s.
                if (AdCellTime <= 0)
                {
                    //说明不存在广告次数记录（之前达到过广告上限）
                    PlayerPrefs.SetString("AdCellTime", timeStamp.ToString());
                    m_WaitTime = 3600;
                    
                }
                else
                {
                    //倒数
                    long passTime = timeStamp - AdCellTime;
                    // Remaining time is 3600 minus the elapsed seconds. Example: stored T and now
                    // T+100 give 3500, and Update keeps counting; now T+4000 gives −400, so the
                    // cap is lifted at once and Update stays idle.
                    m_WaitTime = (int)(3600 - passTime);
                    if (m_WaitTime < 0)
                    {
                        //说明倒计时时间已经走完
                        PlayerPrefs.SetString("AdCellTime", "0");//说明这个东西一定存在
                        GameDataManager.AdCount = 0;
                    }
                }
            }
            else
            {
                //没有这个数值
                //之前已经达到广告限制
                Debug.Log("没有");
                // No key exists yet: the cap was reached with no start time stored, so the
                // countdown starts now.
                long timeStamp = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds; // 相差秒数
                PlayerPrefs.SetString("AdCellTime", timeStamp.ToString());
                m_WaitTime = 3600;
            }
        }
        // A time scale of 0 pauses gameplay while the store is shown; Close sets it back to 1.
        GameManager.Instance.GameTimeScale(0f);
    }



    public override void Close()
    {
        base.Close();
        RefreshGoldCount();
        GameManager.Instance.GameTimeScale(1f);
        // The callback is cleared after it runs, so it fires only on the first Close after it is
        // assigned.
        if (m_CloseCallBack != null)
        {
            m_CloseCallBack();
            m_CloseCallBack = null;
        }
    }
    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="index"></param>
    public void Btn_BuyProduct(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
    }

    /// <summary> 
    /// 刷新
    /// </summary>
    public void RefreshGoldCount()
    {
        m_Gold.text = GameDataManager.Gold.ToString();

    }
    /// <summary>
    /// 看广告
    /// </summary>
    public void Btn_WatchAd()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        //如果我已经达到了广告加提示上限
        if (GameDataManager.AdCount >= AppConst.AdMaxCount)
        {
            // At the cap, this shows the wait pop-up with the limit message instead of an ad;
            // Update fills in the remaining time.
            m_AdCeiling.text = LanguageManager.Instance.GetText("107");
            WaitPop.SetActive(true);

        }
        else
        {
            //如果广告可以看
            if (AdManager.Instance.IsRewardAdOk())
            {
                AdManager.Instance.ShowRewardAd(delegate (bool isSucc)
                {
                    // Gold and AdCount change only when the ad reports success.
                    if (isSucc)
                    {
                        //给奖励
                        GameDataManager.Gold += AppConst.AdReward;
                        //广告观看次数，用于一定时间后触发继续观看广告
                        GameDataManager.AdCount += 1;

                        // Refreshes the gold text in the bag window, in this store and in the root
                        // UI after the reward.
                        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag).RefreshGoldCount();
                        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store).RefreshGoldCount();
                        UIRoot.Instance.RefreshGold();
                        Debug.Log("GameDataManager.AdCount---" + GameDataManager.AdCount);
                    }
                }, false);
            }
        }
    }

    /// <summary>
    /// 喜欢且鼓励
    /// </summary>
    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.LikeUrl);
        //记录为正在加载评价
        GameDataManager.IsAppriseLoading = true;
    }

    public void Btn_Evaluate()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
       
         WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraiseConfirm();
    }
    /// <summary>
    /// 显示或者隐藏评价按钮
    /// </summary>
    public void ShowOrHiddenLikeButton()
    {
        //完成第一章节且IsApp为false
        if (GameDataManager.Mission >= 4 && !GameDataManager.IsApprise)
        {
            // Both rating buttons show only from Mission 4 upward and only while IsApprise is
            // false; Btn_Like sets IsAppriseLoading, not IsApprise.
            m_TapLikeGo.SetActive(true);
            m_GoogleLikeGo.SetActive(true);
        }
        else
        {
            m_TapLikeGo.SetActive(false);
            m_GoogleLikeGo.SetActive(false);
        }
    }
}
