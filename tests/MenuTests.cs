/*
 * Exercises the start menu and settings window: mission selection limited by the reached mission,
 * title images chosen by language, unlocking and resetting all progress, record entries unlocked
 * by saved flags, and the sound and language toggles. Each test starts the game at a given
 * mission, and some advance game time so that scrolling and pop animations finish before
 * asserting. Reset is checked against the save folder, tips and saved flags, and a finished
 * mission is followed back to the start window.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void AReachedMissionStartsFromTheMenuAndALaterOneDoesNot()
    {
        Play.Start(mission: 1);
        Window_Start start = Play.Window<Window_Start>(WindowName.Window_Start);
        start.Btn_SelectMission();
        Assert.True(start.m_MissionSelectGo.activeSelf);

        // Mission buttons are zero-based: with mission 1 reached, button 2 starts nothing and
        // button 1 starts Mission2.
        start.Btn_MissionClick(2);
        Assert.Null(MissionManager.Instance.m_MissionNow);
        start.Btn_Back();
        Assert.False(start.m_MissionSelectGo.activeSelf);

        start.Btn_MissionClick(1);
        Assert.Equal(MissionName.Mission2, MissionManager.Instance.m_MissionNow.m_MissionName);
        Assert.False(start.gameObject.activeSelf);
        // Starting a mission hides the start window and shows the bag's tip button.
        Assert.True(Play.Window<Window_Bag>(WindowName.Window_Bag).BtnTip.gameObject.activeSelf);
    }

    [Fact]
    public void TheTitleFollowsTheLanguageAndUnlockAllAndResetWork()
    {
        Play.Start(mission: 1);
        Window_Start start = Play.Window<Window_Start>(WindowName.Window_Start);
        // Each language number selects one title image, and choosing another turns the previous
        // one off.
        start.Btn_SetTitle(3);
        Assert.True(start.Title[2].enabled);
        start.Btn_SetTitle(6);
        Assert.True(start.Title[1].enabled);
        Assert.False(start.Title[2].enabled);

        // Unlock all sets the mission to 15, shows entry 15 unlocked, and after 0.1 s the list is
        // scrolled to y 960.
        start.Btn_UnLockMission();
        Play.Seconds(0.1f);
        Assert.Equal(15, GameDataManager.Mission);
        Assert.False(start.m_MissionLock[15].gameObject.activeSelf);
        Assert.Equal(960, start.Content.anchoredPosition.y, 1);

        // A tip and a saved flag are set first so the reset can be seen to clear them, the setting
        // file included.
        TipManager.AddUnLockTip("T02_1");
        GameDataManager.SaveSetting("M3Crab", "1");
        start.Btn_LockMission();
        Assert.Equal(0, GameDataManager.Mission);
        Assert.False(File.Exists(Path.Combine(Play.SaveFolder, "Setting")));
        Assert.False(TipManager.Instance.IsUnLock("T02_1"));
        Assert.False(GameDataManager.GetSetttingData("M3Crab", false));

        // Finishing mission 0 with Btn_Other must log no errors and return to the start window.
        start.Btn_MissionClick(0);
        Window_Result.Succ();
        Window_Result result = Play.Window<Window_Result>(WindowName.Window_Result);
        Assert.Equal("", Play.Errors(result.Btn_Other));
        Assert.True(start.gameObject.activeSelf);
        Assert.False(result.gameObject.activeSelf);
    }

    [Fact]
    public void SavedRecordFlagsUnlockTheirRecordsAndARecordShowsItsSceneAndText()
    {
        Play.Start(mission: 3);
        Window_Start start = Play.Window<Window_Start>(WindowName.Window_Start);
        // The M3Crab flag unlocks record 3 only; record 2 stays locked and does not take clicks.
        GameDataManager.SaveSetting("M3Crab", "1");
        start.Open();
        Assert.False(start.m_AchLock[3].gameObject.activeSelf);
        Assert.True(start.m_AchButton[3].raycastTarget);
        Assert.True(start.m_AchLock[2].gameObject.activeSelf);
        Assert.False(start.m_AchButton[2].raycastTarget);

        // After 0.6 s record 3's fail animation is showing, along with its text and a pop line at
        // y 500.
        start.Btn_ToAchUnlockFail(3);
        Play.Seconds(0.6f);
        Assert.True(start.m_FailAnim[3].activeSelf);
        Assert.False(start.m_FailAnim[0].activeSelf);
        Assert.Equal(Play.Text("203"), start.UnLockText.text);
        Assert.Equal(500, start.UnLockPopLine.anchoredPosition.y, 1);

        start.Btn_CloseUnLockPop();
        Play.Seconds(0.6f);
        Assert.False(start.UnLockPop.activeSelf);
        start.Btn_LockFailPop("205");
        Assert.Equal(Play.Text("205"), start.LockText.text);
        start.Btn_OpenLockPop();
        Assert.True(start.LockPop.activeSelf);
    }

    [Fact]
    public void SettingsToggleSoundAndCycleTheLanguageThroughSeven()
    {
        Play.Start(mission: 1);
        Window_Start start = Play.Window<Window_Start>(WindowName.Window_Start);
        start.Btn_Setting();
        Window_Setting setting = Play.Window<Window_Setting>(WindowName.Window_Setting);

        // Turning sound off switches to sprite 1 and sets the music volume to 0; turning it back
        // on restores sprite 0 and volume 1.
        setting.Btn_SoundClick();
        Assert.False(GameDataManager.IsOpenSound);
        Assert.Same(setting.m_SoundSprites[1], setting.m_Sound.sprite);
        Assert.Equal(0, SoundManager.Instance.m_ASBGM.volume);
        setting.Btn_SoundClick();
        Assert.True(GameDataManager.IsOpenSound);
        Assert.Same(setting.m_SoundSprites[0], setting.m_Sound.sprite);
        Assert.Equal(1, SoundManager.Instance.m_ASBGM.volume);

        // Language 7 wraps to 1 on the next click, which also updates the title image and the
        // localized text; one more click shows English.
        GameDataManager.Language = 7;
        setting.Btn_LanguageClick();
        Assert.Equal(1, GameDataManager.Language);
        Assert.Equal("简体中文", setting.m_LanguageText.text);
        Assert.True(start.Title[0].enabled);
        Assert.Equal("确定", Play.Text("1"));
        setting.Btn_LanguageClick();
        Assert.Equal("English", setting.m_LanguageText.text);
    }
}
