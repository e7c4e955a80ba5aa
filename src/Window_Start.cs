/*
 * Runs the start menu and its level-select panel. Open plays the menu music, hides the locks of
 * reached levels, scrolls the list for later levels, unlocks earned achievement slots and picks
 * the title image for the saved language. Button handlers start reachable levels, open settings or
 * external pages, and slide two pop-ups in and out with DOTween, each guarded by its own bool so
 * taps during its tween are ignored. The result-screen handlers open the panel, the achievement
 * view and the record pop-up in one step, and the reset handler clears saved progress while
 * keeping the language.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase//开始菜单
{
    /// <summary>
    /// Indexed by level number 0–15; Open hides every entry up to the saved Mission and shows none.
    /// </summary>
    public Image[] m_MissionLock;//任务锁贴图
    /// <summary>
    /// Paired with m_AchButton by index 0–23; UnLockAchieve hides the lock and enables the button
    /// of each earned slot.
    /// </summary>
    public Image[] m_AchLock;//成就锁贴图
    public Image[] m_AchButton;//成就点击按钮
    /// <summary>
    /// One object per record index 0–23; Btn_UnLockFailPop leaves only the chosen one active.
    /// </summary>
    public GameObject[] m_FailAnim;//Fail动画
    ///两个文本对象
    public Text LockText;
    public Text UnLockText;
    public GameObject m_MissionSelectGo;
    public Image[] m_buttonTitle;
    public Image m_bg;//背景
    /// <summary>
    /// 当前选择
    /// </summary>
    private int m_NowSelect = -1;
    public RectTransform Content;//内容
    public GameObject UnLockPop;//解锁界面
    public RectTransform UnLockPopLine;//解锁线条
    /// <summary>
    /// True while UnLockPopLine is tweening; it is set before the tween starts and cleared in the
    /// tween's OnComplete.
    /// </summary>
    private bool MoveUnLockPopLine = false;//线条移动锁
    public GameObject LockPop;//锁定界面
    public RectTransform LockPopLine;//线条
    /// <summary>
    /// Same role as MoveUnLockPopLine, but for LockPopLine and LockPop.
    /// </summary>
    private bool MoveLockPopLine = false;//线条移动锁
    public Image[] Title;
    public Text LikeText;
    //返回游戏中的成就界面
    public GameObject AchieveBG;//成就界面内容


    //打开菜单页时
    public override void Open()
    {
        // Base Open activates the window and brings it to the front before the contents are
        // refreshed.
        base.Open();

        //播放菜单背景音乐
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
        //隐藏已解锁关卡的锁
        for (int i = 0; i < 16; i++)
        {
            // Hides locks 0 to Mission inclusive, capped at 16 entries; for example, Mission 3
            // hides locks 0–3 and leaves 4–15 as they are.
            if (i > GameDataManager.Mission)
            {
                break;
            }
            m_MissionLock[i].gameObject.SetActive(false);
        }
        //如果关卡大于8，需要把界面下滑
        if (GameDataManager.Mission > 8)
        {
            // Scrolls 120 units per level above 7; for example, Mission 10 gives Index 3 and y
            // 360. The 0.01 s duration makes the move almost instant, and Mission 8 or below
            // leaves the position unchanged.
            int Index = GameDataManager.Mission - 7;
            Content.DOAnchorPos(new Vector2(0, 120 * Index), 0.01f);
        }
        // Runs on every Open, so achievements earned since the last visit appear.
        UnLockAchieve();
        // Passes the saved language directly; Btn_SetTitle treats it as starting at 1.
        Btn_SetTitle(GameDataManager.Language);
    }

    /// <summary>
    /// 当按下关卡按钮时
    /// </summary>
    /// <param name="Misisonindex"></param>
    public void Btn_MissionClick(int Misisonindex)
    {
        // The sound plays even for a locked level; only indices up to the saved Mission start a
        // game.
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        //只有当玩到的关卡才能进入游戏，超出的不能
        if (Misisonindex <= GameDataManager.Mission)
        {
            // The index is cast straight to MissionName, so button n starts the mission whose enum
            // value is n.
            GameManager.Instance.StartMission((MissionName)Misisonindex);
        }
    }

    /// <summary>
    /// 玩游戏
    /// </summary>
    public void Btn_SelectMission()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        m_MissionSelectGo.SetActive(true);
    }
    /// <summary>
    /// 关闭关卡选择页面
    /// </summary>
    public void CloseSelectMission()
    {
        m_MissionSelectGo.SetActive(false);
    }


    /// <summary>
    /// 切换语言
    /// </summary>
    public void Btn_SetTitle(int Language)
    {
        // All titles are disabled first so that exactly one ends up enabled.
        for(int i = 0;i< Title.Length; i++)
        {
            Title[i].enabled = false;
        }
        // Language values 1–3 enable Title[0]–Title[2], and any value of 4 or more falls back to
        // Title[1]; for example, 2 gives Title[1], and 5 gives 5 − 1 = 4 > 2, so Title[1].
        if(Language - 1 > 2)
        {
            Title[1].enabled = true;
        }
        else 
        {
            Title[Language - 1].enabled = true;
        }
        
    }

    /// <summary>
    /// 喜欢本游戏面板
    /// </summary>
    public void Btn_LikePanel()
    {
        // Only sets the pop-up text from the language table; nothing is activated here.
        LikeText.text = LanguageManager.Instance.GetText("142");
    }

    /// <summary>
    /// 点击喜欢此游戏
    /// </summary>
    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.LikeUrl);
    }

    /// <summary>
    /// 点击TAP商店
    /// </summary>
    public void Btn_Taptap()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL("https://www.taptap.com/developer/10000");
    }

    public void Btn_Weibo()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL("https://weibo.com/1000000000/");
    }
    /// <summary>
    /// 更多游戏
    /// </summary>
    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.MoreGameUrl);
    }
    /// <summary>
    /// 设置界面
    /// </summary>
    public void Btn_Setting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Opens the settings window on top without closing this menu.
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
    }
    /// <summary>
    /// 返回游戏介绍界面
    /// </summary>
    public void Btn_Back()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Same as CloseSelectMission, but with the button sound.
        m_MissionSelectGo.SetActive(false);
    }


    /// <summary>
    /// 解锁任务按钮
    /// </summary>
    public void Btn_UnLockMission()
    {
        // Sets progress to 15 and reruns Open, which hides all 16 level locks and scrolls the list
        // by 120 × (15 − 7) = 960; the music and the achievement refresh run again too.
        GameDataManager.Mission = 15;
        Open();
    }
    /// <summary>
    /// 锁住任务按钮
    /// </summary>
    public void Btn_LockMission()
    {
        // Wipes every PlayerPrefs key but the language, including ad cooldown and progress, as
        // well as the two save files below and the settings read from them.
        int l_Language = GameDataManager.Language;
        PlayerPrefs.DeleteAll();
        GameDataManager.Language = l_Language;
        //清除存档
        FileManager.DeleteFile("GameTips");
        FileManager.DeleteFile("Setting");
        GameDataManager.InitSettingData();
    }
    /// <summary>
    /// 按钮添加100金币
    /// </summary>
    public void Btn_Add()
    {
        // Adds gold only; no sound plays and no gold text is refreshed here.
        GameDataManager.Gold += 100;
        Debug.Log("已添加100金币");
    }
    /// <summary>
    /// 点击游戏结算界面里成就通知的"遗迹考古界面。
    /// </summary>
    public void Btn_ResultToAch(int FailIndex)
    {
        // Identical to Btn_ToAchUnlockFail. The record content for FailIndex is set before the
        // slide guard is checked, so if the pop-up line is still tweening, the text and animation
        // change but no new slide starts.
        m_MissionSelectGo.SetActive(true);
        AchieveBG.SetActive(true);
        Btn_UnLockFailPop(FailIndex);
        Btn_OpenUnLockPop();
    }
    /// <summary>
    /// 点击结算界面的成就我知道了后的方法
    /// </summary>
    public void Btn_AchToResult()
    {
        // Close is the WindowBase version, so only this window's object is deactivated;
        // m_MissionSelectGo keeps its own active state for the next Open.
        AchieveBG.SetActive(false);
        Close();//关闭菜单
    }
    /// <summary>
    /// 解锁成就点击按钮.
    /// </summary>
    public void Btn_ToAchUnlockFail(int FailIndex)
    {
        // Same steps as Btn_ResultToAch.
        m_MissionSelectGo.SetActive(true);
        AchieveBG.SetActive(true);
        Btn_UnLockFailPop(FailIndex);
        Btn_OpenUnLockPop();
    }

    /// <summary>
    /// 点击打开锁获取方式详情界面
    /// </summary>
    public void Btn_OpenLockPop()
    {
        // Checking and setting the flag before the 0.5 s tween makes repeated taps do nothing; the
        // close handler uses the same flag, so a close tap during the opening slide is also
        // ignored.
        if (!MoveLockPopLine)
        {
            MoveLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            LockPop.SetActive(true);
            // Slides the line to y 500 with an OutBack ease, which overshoots slightly before
            // settling.
            LockPopLine.DOAnchorPos(new Vector2(0, 500), 0.5f).SetEase(Ease.OutBack).OnComplete(() => MoveLockPopLine = false);
        }

    }
    /// <summary>
    /// 关闭锁获取方式详情界面
    /// </summary>
    public void Btn_CloseLockPop()
    {
        if (!MoveLockPopLine)
        {
            MoveLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            // Slides the line to y 1422 and deactivates the pop-up only when the slide ends, so
            // the pop-up stays visible while it moves out.
            LockPopLine.DOAnchorPos(new Vector2(0, 1422), 0.5f).OnComplete(() =>
            {
                MoveLockPopLine = false;
                LockPop.SetActive(false);
            });
        }
    }
    /// <summary>
    /// 点击打开成就界面
    /// </summary>
    public void Btn_OpenUnLockPop()
    {
        // Same pattern as the lock pop-up but with its own flag, so the two pop-ups can animate at
        // the same time.
        if (!MoveUnLockPopLine)
        {
            MoveUnLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            UnLockPop.SetActive(true);
            UnLockPopLine.DOAnchorPos(new Vector2(0, 500), 0.5f).SetEase(Ease.OutBack).OnComplete(() => MoveUnLockPopLine = false);
        }

    }
    /// <summary>
    /// 点击关闭成就界面
    /// </summary>
    public void Btn_CloseUnLockPop()
    {
        if (!MoveUnLockPopLine)
        {
            MoveUnLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            UnLockPopLine.DOAnchorPos(new Vector2(0, 1422), 0.5f).OnComplete(() =>
            {
                MoveUnLockPopLine = false;
                UnLockPop.SetActive(false);
            });
        }
    }

    /// <summary>
    /// 犯罪记录的界面
    /// </summary>
    /// <param name="FailIndex"></param>
    public void Btn_UnLockFailPop(int FailIndex)
    {
        // Every record animation is hidden first so only the chosen one stays active; FailIndex
        // must be a valid index of m_FailAnim, or the indexing throws before the text changes.
        for (int i = 0; i < m_FailAnim.Length; i++)
        {
            m_FailAnim[i].SetActive(false);
        }
        m_FailAnim[FailIndex].SetActive(true);
        //显示犯罪文本
        switch (FailIndex)
        {
            // Case n loads text id 200 + n, so 0 gives "200" and 23 gives "223"; an index outside
            // 0–23 leaves UnLockText as it was.
            case 0:
                UnLockText.text = LanguageManager.Instance.GetText("200");
                break;
            case 1:
                UnLockText.text = LanguageManager.Instance.GetText("201");
                break;
            case 2:
                UnLockText.text = LanguageManager.Instance.GetText("202");
                break;
            case 3:
                UnLockText.text = LanguageManager.Instance.GetText("203");
                break;
            case 4:
                UnLockText.text = LanguageManager.Instance.GetText("204");
                break;
            case 5:
                UnLockText.text = LanguageManager.Instance.GetText("205");
                break;
            case 6:
                UnLockText.text = LanguageManager.Instance.GetText("206");
                break;
            case 7:
                UnLockText.text = LanguageManager.Instance.GetText("207");
                break;
            case 8:
                UnLockText.text = LanguageManager.Instance.GetText("208");
                break;
            case 9:
                UnLockText.text = LanguageManager.Instance.GetText("209");
                break;
            case 10:
                UnLockText.text = LanguageManager.Instance.GetText("210");
                break;
            case 11:
                UnLockText.text = LanguageManager.Instance.GetText("211");
                break;
            case 12:
                UnLockText.text = LanguageManager.Instance.GetText("212");
                break;
            case 13:
                UnLockText.text = LanguageManager.Instance.GetText("213");
                break;
            case 14:
                UnLockText.text = LanguageManager.Instance.GetText("214");
                break;
            case 15:
                UnLockText.text = LanguageManager.Instance.GetText("215");
                break;
            case 16:
                UnLockText.text = LanguageManager.Instance.GetText("216");
                break;
            case 17:
                UnLockText.text = LanguageManager.Instance.GetText("217");
                break;
            case 18:
                UnLockText.text = LanguageManager.Instance.GetText("218");
                break;
            case 19:
                UnLockText.text = LanguageManager.Instance.GetText("219");
                break;
            case 20:
                UnLockText.text = LanguageManager.Instance.GetText("220");
                break;
            case 21:
                UnLockText.text = LanguageManager.Instance.GetText("221");
                break;
            case 22:
                UnLockText.text = LanguageManager.Instance.GetText("222");
                break;
            case 23:
                UnLockText.text = LanguageManager.Instance.GetText("223");
                break;
        }



    }


    /// <summary>
    /// 锁住犯罪记录
    /// </summary>
    /// <param name="textID"></param>
    public void Btn_LockFailPop(string textID)
    {
       // The text id comes from the caller; no lock or achievement state is checked.
       LockText.text = LanguageManager.Instance.GetText(textID);
    }


    /// <summary>
    /// 解锁所有的成就
    /// </summary>
    void UnLockAchieve()
    {

        // Each saved flag is read with a default of false and tied to one fixed slot: flag k hides
        // lock k and turns on raycastTarget so button k can be clicked. A false flag leaves its
        // slot untouched, so this method only unlocks and never relocks; the 24 slots line up with
        // the 24 record cases of Btn_UnLockFailPop.
        if (GameDataManager.GetSetttingData("M2Cat2Beat", false))
        {
            m_AchLock[0].gameObject.SetActive(false);
            m_AchButton[0].raycastTarget = true;
        }

        if (GameDataManager.GetSetttingData("M2Child", false))
        {
            m_AchLock[1].gameObject.SetActive(false);
            m_AchButton[1].raycastTarget = true;
        }

        if (GameDataManager.GetSetttingData("M3River", false))
        {
            m_AchLock[2].gameObject.SetActive(false);
            m_AchButton[2].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M3Crab", false))
        {
            m_AchLock[3].gameObject.SetActive(false);
            m_AchButton[3].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M5Snake", false))
        {
            m_AchLock[4].gameObject.SetActive(false);
            m_AchButton[4].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M5SnakeOnTree", false))
        {
            m_AchLock[5].gameObject.SetActive(false);
            m_AchButton[5].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M5Insect", false))
        {
            m_AchLock[6].gameObject.SetActive(false);
            m_AchButton[6].raycastTarget = true;

        }
        if (GameDataManager.GetSetttingData("M5TreeBroken", false))
        {
            m_AchLock[7].gameObject.SetActive(false);
            m_AchButton[7].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M7WrongPic", false))
        {
            m_AchLock[8].gameObject.SetActive(false);
            m_AchButton[8].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M8EngleEletic", false))
        {
            m_AchLock[9].gameObject.SetActive(false);
            m_AchButton[9].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M8EngleFly", false))
        {
            m_AchLock[10].gameObject.SetActive(false);
            m_AchButton[10].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M8CatDrop", false))
        {
            m_AchLock[11].gameObject.SetActive(false);
            m_AchButton[11].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M9Snake", false))
        {
            m_AchLock[12].gameObject.SetActive(false);
            m_AchButton[12].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M10Drop", false))
        {
            m_AchLock[13].gameObject.SetActive(false);
            m_AchButton[13].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M10Eletic", false))
        {
            m_AchLock[14].gameObject.SetActive(false);
            m_AchButton[14].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M10Attack", false))
        {
            m_AchLock[15].gameObject.SetActive(false);
            m_AchButton[15].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M11Attack", false))
        {
            m_AchLock[16].gameObject.SetActive(false);
            m_AchButton[16].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M11Poisoning", false))
        {
            m_AchLock[17].gameObject.SetActive(false);
            m_AchButton[17].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M12Angry", false))
        {
            m_AchLock[18].gameObject.SetActive(false);
            m_AchButton[18].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M13Disappoint", false))
        {
            m_AchLock[19].gameObject.SetActive(false);
            m_AchButton[19].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M16Escape", false))
        {
            m_AchLock[20].gameObject.SetActive(false);
            m_AchButton[20].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M16Explosion", false))
        {
            m_AchLock[21].gameObject.SetActive(false);
            m_AchButton[21].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M16Clip", false))
        {
            m_AchLock[22].gameObject.SetActive(false);
            m_AchButton[22].raycastTarget = true;
        }
        if (GameDataManager.GetSetttingData("M16Fire", false))
        {
            m_AchLock[23].gameObject.SetActive(false);
            m_AchButton[23].raycastTarget = true;
        }

    }
}
