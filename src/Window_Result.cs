/*
 * Drives the end-of-level window. The static entry points Fail, Succ and PallAll open the window
 * through WindowManager, then call Failed, Success or PassAllLevel. Those switch the win or lose
 * icon, update saved progress and play a sound. Fail with an index also runs WhichFailAnim, which
 * picks one failure animation and stores its index in FailNumber. Btn_AchOpen later reads
 * FailNumber to show the matching record in the achievement panel, whose entries are unlocked from
 * saved setting flags. Two pop-up lines slide in and out with DOTween, each guarded by its own
 * bool so a click during its tween is ignored.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算界面
/// </summary>
public class Window_Result : WindowBase
{
    /// <summary>
    /// Shown by Success only when a mission after the current one exists; Btn_Next starts that
    /// mission.
    /// </summary>
    public GameObject m_NextGo; //下级按钮
    /// <summary>
    /// Index 0 is the win icon and index 1 the lose icon; Success and Failed each set both, so only
    /// one of them stays visible.
    /// </summary>
    public GameObject[] m_ResultGos; //胜利失败图标
    /// <summary>
    /// WhichFailAnim activates exactly one entry and hides the rest, so any index passed to it must
    /// be below this array's length.
    /// </summary>
    public GameObject[] m_FailAnim; //失败动画

    /// <summary>
    /// Count of MissionName values, set in Init; Success compares the next mission number against
    /// it to decide whether a next level exists.
    /// </summary>
    private int m_MaxMissionIndex;
    private int m_AdIndex = -1;
    /// <summary>
    /// Index last passed to WhichFailAnim; it stays 0 until that runs, and Btn_AchOpen reuses it
    /// for the achievement pop-up.
    /// </summary>
    private int FailNumber;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Enum.GetValues counts the defined members, so for an enum with values 0 to 15 this is
        // 16, and a current mission of 15 has no successor.
        m_MaxMissionIndex = Enum.GetValues(typeof(MissionName)).Length;
    }
    public override void Open()
    {
        base.Open();
        // Turning off raycasts on the loading background keeps that image from catching clicks
        // meant for this window's buttons.
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
        AdManager.Instance.HideBannerAd();
        AdManager.Instance.ShowClueAd(false);
        // The home button stays hidden while the saved mission number is 0; Success raises it to
        // at least 1 after any win.
        if (GameDataManager.Mission == 0)
        {
            m_OtherButton.SetActive(false);
        }
        else
        {
            m_OtherButton.SetActive(true);
        }
        // The texts are fetched again on every Open, so a language change made while the window
        // was closed shows up here.
        ProgressText.text = LanguageManager.Instance.GetText("196");
        ChatText.text = LanguageManager.Instance.GetText("195");

        // The fifteen cast labels take consecutive text keys 180 to 194, so CastText needs at
        // least 15 entries or this throws IndexOutOfRangeException.
        CastText[0].text = LanguageManager.Instance.GetText("180");
        CastText[1].text = LanguageManager.Instance.GetText("181");
        CastText[2].text = LanguageManager.Instance.GetText("182");
        CastText[3].text = LanguageManager.Instance.GetText("183");
        CastText[4].text = LanguageManager.Instance.GetText("184");
        CastText[5].text = LanguageManager.Instance.GetText("185");
        CastText[6].text = LanguageManager.Instance.GetText("186");
        CastText[7].text = LanguageManager.Instance.GetText("187");
        CastText[8].text = LanguageManager.Instance.GetText("188");
        CastText[9].text = LanguageManager.Instance.GetText("189");
        CastText[10].text = LanguageManager.Instance.GetText("190");
        CastText[11].text = LanguageManager.Instance.GetText("191");
        CastText[12].text = LanguageManager.Instance.GetText("192");
        CastText[13].text = LanguageManager.Instance.GetText("193");
        CastText[14].text = LanguageManager.Instance.GetText("194");
    }

    public override void Close()
    {
        base.Close();
        // Hides the clue ad that Open showed. Every button that closes the window goes through
        // here, so each of them clears the ad.
        AdManager.Instance.HideClueAd();
    }

    //通关成功
    public void Success()
    {
        // Saved mission numbers are one above the enum value: finishing the mission with value 2
        // stores 3. The value is only raised, never lowered, so replaying an earlier mission keeps
        // the best progress.
        int mission = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
        if (mission > GameDataManager.Mission)
        {
            GameDataManager.Mission = mission;
        }

        PassLevelPanel.SetActive(false);
        m_ResultGos[0].SetActive(true);
        m_ResultGos[1].SetActive(false);

        // With a 16-value enum, finishing value 15 gives 16 >= 16 and hides the next button, while
        // value 14 gives 15 and shows it.
        if ((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1 >= m_MaxMissionIndex)
        {
            m_NextGo.SetActive(false);
        }
        else
        {
            m_NextGo.SetActive(true);
        }

        SoundManager.Instance.PlayEffect(SoundName.effect_success);
    }

    public void PassAllLevel()
    {
        // Hides both ads and shows the all-clear panel, leaving the win and lose icons as they
        // were.
        AdManager.Instance.HideBannerAd();
        AdManager.Instance.HideClueAd();
        PassLevelPanel.SetActive(true);
        SoundManager.Instance.PlayEffect(SoundName.effect_success);
    }

    //通关失败
    public void Failed()
    {
        m_ResultGos[1].SetActive(true);
        m_ResultGos[0].SetActive(false);
        PassLevelPanel.SetActive(false);

        SoundManager.Instance.PlayEffect(SoundName.effect_failed);


        // Failures in Mission1 are not counted. Elsewhere the shared counter cycles 0, 1, 2 and
        // back to 0 on the third failure: 2 becomes 3, which is reset to 0.
        if (MissionManager.Instance.m_MissionNow.m_MissionName != MissionName.Mission1)
        {
            GameDataManager.failureCount++;
            if (GameDataManager.failureCount >= 3)
            {
                GameDataManager.failureCount = 0;
            }
        }
    }

    //查看更多游戏
    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.MoreGameUrl);
    }

    //点赞
    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.LikeUrl);
    }

    //Taptap
    public void Btn_Taptap()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL("https://taptap.example/developer/00000");
    }

    //Weibo
    public void Btn_Weibo()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL("https://weibo.example/0000000000/");
    }

    //重新开始
    public void Btn_Restart()
    {
        // The banner is shown again before closing, because Close itself hides only the clue ad.
        AdManager.Instance.ShowBannerAd(false);
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Close();
        // Restarts the mission currently held by MissionManager, then sets the game time scale
        // back to 1.
        GameManager.Instance.StartMission(MissionManager.Instance.m_MissionNow.m_MissionName);
        GameManager.Instance.GameTimeScale(1);
    }
    //下一关
    public void Btn_Next()
    {
        // Closes first, then starts the mission one above the current enum value. The cast stays
        // inside the enum only because Success hides this button on the last mission.
        Close();
        AdManager.Instance.ShowBannerAd(false);
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        int mission = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
        GameManager.Instance.StartMission((MissionName)mission);
    }
    //返回首页
    public void Btn_Other()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Returns to the start screen before this window is closed.
        GameManager.Instance.BackToStart();
        Close();
    }


    /// <summary>
    /// Shows one failure animation and its unlock sprite. FailAnimIndex must be valid for both
    /// m_FailAnim and BtnUnlockSprite; values 0 to 23 also set the pop-up texts.
    /// </summary>
    public void WhichFailAnim(int FailAnimIndex)
    {
        // Stored so that Btn_AchOpen shows the same record in the achievement pop-up.
        FailNumber = FailAnimIndex;
        // Every animation is hidden first, so only the chosen one stays active even if another was
        // left on from an earlier failure.
        for (int i = 0; i < m_FailAnim.Length; i++)
        {
            m_FailAnim[i].SetActive(false);
        }
        m_FailAnim[FailAnimIndex].SetActive(true);
        BtnUnlock.sprite = BtnUnlockSprite[FailAnimIndex];
        // This call also marks the record as seen: the first time an index arrives, NewPic is
        // enabled and its First flag is saved.
        SetPopLanguage(FailAnimIndex);
    }

    /// <summary>
    /// 失败事件
    /// </summary>
    public static void Fail()
    {
        // OpenWindow returns the Window_Result instance, so the window is open before Failed
        // switches its icons.
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed();
    }


    public static void Fail(int FailIndex)
    {
        // Both calls pass the same window name. Failed sets the icons, and WhichFailAnim then
        // picks the animation for FailIndex.
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed();
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).WhichFailAnim(FailIndex);
    }


    /// <summary>
    /// 成功事件
    /// </summary>
    public static void Succ()
    {
        // Opens the window, then Success records progress and decides whether the next button
        // appears.
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Success();
    }


    /// <summary>
    /// 通关事件
    /// </summary>
    public static void PallAll()
    {
        // Opens the window and shows the all-clear panel through PassAllLevel.
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).PassAllLevel();
    }

    #region Achieve





    public Text ProgressText;
    public Text ChatText;

    /// <summary>
    /// Shown only by PassAllLevel; Success and Failed hide it.
    /// </summary>
    public GameObject PassLevelPanel;

    /// <summary>
    /// Filled in Open from keys 180 to 194, one key per entry.
    /// </summary>
    public Text[] CastText;

    /// <summary>
    /// Root of the achievement panel, toggled by Btn_AchOpen and Btn_AchClose.
    /// </summary>
    public GameObject AchieveBG;


    /// <summary>
    /// m_AchLock and m_AchButton share indices 0 to 23 with the saved flags read in UnLockAchieve
    /// and the cases in SetPopLanguage.
    /// </summary>
    public Image[] m_AchLock;   //锁的数组
    public Image[] m_AchButton; //成就按钮的数组

    /// <summary>
    /// 成就按钮
    /// </summary>
    public GameObject m_OtherButton;

    /// <summary>
    /// 打开成就界面
    /// </summary>
    public void Btn_AchOpen()
    {
        // Order matters: the pop-up content for FailNumber is set before the lock states are read
        // and before the pop-up slides in.
        AdManager.Instance.HideClueAd();
        AchieveBG.SetActive(true);
        // FailNumber is still 0 if WhichFailAnim has not run on this instance, so the first record
        // is shown.
        Btn_UnLockFailPop(FailNumber);
        UnLockAchieve();
        // Does nothing while an earlier slide of the same pop-up is still running.
        Btn_OpenUnLockPop();
    }

    /// <summary>
    /// 关闭成就界面
    /// </summary>
    public void Btn_AchClose()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Shows again the clue ad that Btn_AchOpen hid.
        AdManager.Instance.ShowClueAd(false);
        AchieveBG.SetActive(false);
    }

    /// <summary>
    /// Only unlocks: an entry whose flag is false keeps its current lock state, and nothing here
    /// relocks it. A missing flag reads as false. Each index matches the record with the same index
    /// in SetPopLanguage, whose First keys are these names plus First.
    /// </summary>
    private void UnLockAchieve()
    {
        //已获得的成就，点击开启
        if (GameDataManager.GetSetttingData("M2Cat2Beat", false))
        {
            // Hiding the lock image and turning on raycasts for the button makes the entry
            // clickable.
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


    /// <summary>
    /// BtnUnlockSprite is indexed by the failure animation index in WhichFailAnim.
    /// </summary>
    public Image BtnUnlock;
    public Sprite[] BtnUnlockSprite;




    /// <summary>
    /// Badge that SetPopLanguage enables only the first time a record index is shown.
    /// </summary>
    public Image NewPic;

    /// <summary>
    /// True while the right-hand pop-up line is sliding; opening and closing both return early
    /// while it is set.
    /// </summary>
    private bool MoveUnLockPopLine = false;
    public GameObject UnLockPop;
    public RectTransform UnLockPopLine;


    public Text UnLockText;
    public Text LockText;
    /// <summary>
    /// 打开右下角弹窗
    /// </summary>
    public void Btn_OpenUnLockPop()
    {
        // Ignoring clicks during a tween stops a second DOAnchorPos from starting on the same
        // RectTransform mid-slide.
        if (MoveUnLockPopLine == false)
        {
            MoveUnLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);

            UnLockPop.SetActive(true);

            // Slides the line to anchored y 500 over half a second with the overshooting OutBack
            // ease; the flag is cleared only in OnComplete.
            UnLockPopLine.DOAnchorPos(new Vector2(0, 500), 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                MoveUnLockPopLine = false;
            });

        }
    }
    /// <summary>
    /// 关闭右下角弹窗
    /// </summary>
    public void Btn_CloseUnLockPop()
    {
        if (MoveUnLockPopLine == false)
        {
            MoveUnLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);

            // Moves the line back to y 1422 with DOTween's default ease. The pop-up is deactivated
            // only after the line arrives, so the slide stays visible.
            UnLockPopLine.DOAnchorPos(new Vector2(0, 1422), 0.5f).OnComplete(() =>
            {
                MoveUnLockPopLine = false;
                UnLockPop.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Same guard as MoveUnLockPopLine but kept separate, so the left pop-up can move while the
    /// right one is sliding.
    /// </summary>
    private bool MoveLockPopLine = false;
    public GameObject LockPop;
    public RectTransform LockPopLine;

    /// <summary>
    /// 打开左下角弹窗
    /// </summary>
    public void Btn_OpenLockPop()
    {
        if (MoveLockPopLine == false)
        {
            MoveLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            LockPop.SetActive(true);
            // Same slide to y 500 with OutBack as the right-hand pop-up; the guard clears when the
            // tween completes.
            LockPopLine.DOAnchorPos(new Vector2(0, 500), 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                MoveLockPopLine = false;
            });
        }
    }
    /// <summary>
    /// 关闭左下角弹窗
    /// </summary>
    public void Btn_CloseLockPop()
    {
        if (MoveLockPopLine == false)
        {
            MoveLockPopLine = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_button);

            // The left pop-up is deactivated only once its line reaches y 1422.
            LockPopLine.DOAnchorPos(new Vector2(0, 1422), 0.5f).OnComplete(() =>
            {
                MoveLockPopLine = false;
                LockPop.SetActive(false);
            });
        }
    }




    /// <summary>
    /// 关卡失败动画弹窗解锁进这里
    /// </summary>
    /// <param name="FailIndex"></param>
    public void Btn_LockFailPop(int FailIndex)
    {
        // Only sets the lock text, as the start menu's does: the record stays new until it is
        // opened unlocked.
        LockText.text = LanguageManager.Instance.GetText((200 + FailIndex).ToString());
    }

    /// <summary>
    /// Failure animations inside the achievement pop-up; Btn_UnLockFailPop shows one by index and
    /// hides the rest.
    /// </summary>
    public GameObject[] m_PopFailAnim;
    public void Btn_UnLockFailPop(int FailIndex)
    {
        for (int i = 0; i < m_PopFailAnim.Length; i++)
        {
            m_PopFailAnim[i].SetActive(false);
        }
        // FailIndex must be below m_PopFailAnim.Length or this throws.
        m_PopFailAnim[FailIndex].SetActive(true);
        SetPopLanguage(FailIndex);
    }

    /// <summary>
    /// Maps a record index to text key 200 plus the index (5 gives key 205) for both the unlocked
    /// and locked text, and to a saved First flag. The first call for an index saves the flag and
    /// enables NewPic. Any later call finds the flag and disables NewPic, including the one
    /// Btn_AchOpen makes after WhichFailAnim. Indices outside 0 to 23 change nothing.
    /// </summary>
    private void SetPopLanguage(int FailAnimIndex)
    {
        switch (FailAnimIndex)
        {
            case 0:
                UnLockText.text = LanguageManager.Instance.GetText("200");
                LockText.text = LanguageManager.Instance.GetText("200");
                // With a default of false, a flag that was never saved reads as unset; the value
                // written below is the string 1.
                if (GameDataManager.GetSetttingData("M2Cat2BeatFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M2Cat2BeatFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 1:
                UnLockText.text = LanguageManager.Instance.GetText("201");
                LockText.text = LanguageManager.Instance.GetText("201");
                if (GameDataManager.GetSetttingData("M2ChildFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M2ChildFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 2:
                UnLockText.text = LanguageManager.Instance.GetText("202");
                LockText.text = LanguageManager.Instance.GetText("202");
                if (GameDataManager.GetSetttingData("M3RiverFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M3RiverFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 3:
                UnLockText.text = LanguageManager.Instance.GetText("203");
                LockText.text = LanguageManager.Instance.GetText("203");
                if (GameDataManager.GetSetttingData("M3CrabFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M3CrabFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 4:
                UnLockText.text = LanguageManager.Instance.GetText("204");
                LockText.text = LanguageManager.Instance.GetText("204");
                if (GameDataManager.GetSetttingData("M5SnakeFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M5SnakeFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 5:
                UnLockText.text = LanguageManager.Instance.GetText("205");
                LockText.text = LanguageManager.Instance.GetText("205");
                if (GameDataManager.GetSetttingData("M5SnakeOnTreeFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M5SnakeOnTreeFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 6:
                UnLockText.text = LanguageManager.Instance.GetText("206");
                LockText.text = LanguageManager.Instance.GetText("206");
                if (GameDataManager.GetSetttingData("M5InsectFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M5InsectFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 7:
                UnLockText.text = LanguageManager.Instance.GetText("207");
                LockText.text = LanguageManager.Instance.GetText("207");
                if (GameDataManager.GetSetttingData("M5TreeBrokenFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M5TreeBrokenFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 8:
                UnLockText.text = LanguageManager.Instance.GetText("208");
                LockText.text = LanguageManager.Instance.GetText("208");
                if (GameDataManager.GetSetttingData("M7WrongPicFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M7WrongPicFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 9:
                UnLockText.text = LanguageManager.Instance.GetText("209");
                LockText.text = LanguageManager.Instance.GetText("209");
                if (GameDataManager.GetSetttingData("M8EngleEleticFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M8EngleEleticFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 10:
                UnLockText.text = LanguageManager.Instance.GetText("210");
                LockText.text = LanguageManager.Instance.GetText("210");
                if (GameDataManager.GetSetttingData("M8EngleFlyFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M8EngleFlyFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 11:
                UnLockText.text = LanguageManager.Instance.GetText("211");
                LockText.text = LanguageManager.Instance.GetText("211");
                if (GameDataManager.GetSetttingData("M8CatDropFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M8CatDropFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 12:
                UnLockText.text = LanguageManager.Instance.GetText("212");
                LockText.text = LanguageManager.Instance.GetText("212");
                if (GameDataManager.GetSetttingData("M9SnakeFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M9SnakeFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 13:
                UnLockText.text = LanguageManager.Instance.GetText("213");
                LockText.text = LanguageManager.Instance.GetText("213");
                if (GameDataManager.GetSetttingData("M10DropFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M10DropFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 14:
                UnLockText.text = LanguageManager.Instance.GetText("214");
                LockText.text = LanguageManager.Instance.GetText("214");
                if (GameDataManager.GetSetttingData("M10EleticFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M10EleticFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 15:
                UnLockText.text = LanguageManager.Instance.GetText("215");
                LockText.text = LanguageManager.Instance.GetText("215");
                if (GameDataManager.GetSetttingData("M10AttackFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M10AttackFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 16:
                UnLockText.text = LanguageManager.Instance.GetText("216");
                LockText.text = LanguageManager.Instance.GetText("216");
                if (GameDataManager.GetSetttingData("M11AttackFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M11AttackFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 17:
                UnLockText.text = LanguageManager.Instance.GetText("217");
                LockText.text = LanguageManager.Instance.GetText("217");
                if (GameDataManager.GetSetttingData("M11PoisoningFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M11PoisoningFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 18:
                UnLockText.text = LanguageManager.Instance.GetText("218");
                LockText.text = LanguageManager.Instance.GetText("218");
                if (GameDataManager.GetSetttingData("M12AngryFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M12AngryFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 19:
                UnLockText.text = LanguageManager.Instance.GetText("219");
                LockText.text = LanguageManager.Instance.GetText("219");
                if (GameDataManager.GetSetttingData("M13DisappointFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M13DisappointFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 20:
                UnLockText.text = LanguageManager.Instance.GetText("220");
                LockText.text = LanguageManager.Instance.GetText("220");
                if (GameDataManager.GetSetttingData("M16EscapeFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M16EscapeFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 21:
                UnLockText.text = LanguageManager.Instance.GetText("221");
                LockText.text = LanguageManager.Instance.GetText("221");
                if (GameDataManager.GetSetttingData("M16ExplosionFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M16ExplosionFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 22:
                UnLockText.text = LanguageManager.Instance.GetText("222"); 
                LockText.text = LanguageManager.Instance.GetText("222");
                if (GameDataManager.GetSetttingData("M16ClipFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M16ClipFirst", "1");
                    NewPic.enabled = true;
                }
                break;
            case 23:
                UnLockText.text = LanguageManager.Instance.GetText("223");
                LockText.text = LanguageManager.Instance.GetText("223");
                if (GameDataManager.GetSetttingData("M16FireFirst", false))
                {
                    NewPic.enabled = false;
                }
                else
                {
                    GameDataManager.SaveSetting("M16FireFirst", "1");
                    NewPic.enabled = true;
                }
                // Last case. Adding a record needs a case here, a flag check in UnLockAchieve and
                // room in the arrays indexed by it.
                break;
        }

    }
    #endregion
}
