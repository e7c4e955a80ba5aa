/*
 * Drives the result window through success, failure, pause on resume, reward ads and interstitial
 * timing, each test on a fresh save from Play.Start. Outcomes are forced with Window_Result.Succ
 * and Fail or by clicking mission parts. They are checked through window objects, values saved in
 * GameDataManager and the SDK's interstitial request counter.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
    [Fact]
    public void Mission1SucceedsWhenTheCarIsClickedAwayAndTheCatHasWalkedOff()
    {
        // The car takes three clicks, each showing the next of the sprites named Sprite0 to
        // Sprite2. The third click gives an item and calls MoveCat on the mission.
        Play.Start(fill: () =>
        {
            Mission1 mission = Play.Prefab<Mission1>("Mission1");
            M1OperationClick car = Play.Part<M1OperationClick>(mission);
            car.m_MaxClickNum = 3;
            car.m_ClickSprites = Play.Sprites(3);
            car.m_GetItemNames = new[] { "CatM6Item1" };
            car.m_EventTriggerComplete.m_PersistentCalls.Add(new UnityEngine.Events.PersistentCall { m_Target = mission, m_MethodName = "MoveCat" });
        });
        M1OperationClick clicks = Play.Find<M1OperationClick>();
        clicks.OnPointerClick(null);
        clicks.OnPointerClick(null);
        Assert.Equal("Sprite1", clicks.m_ScoreImage.sprite.name);
        clicks.OnPointerClick(null);
        Assert.True(Play.Window<Window_Bag>(WindowName.Window_Bag).ConatinsItem("CatM6Item1"));
        // At 120 frames the result window is not yet open, and at 150 it is, so the cat's walk is
        // expected to end between 4 and 5 seconds.
        Play.Seconds(4);
        Assert.Null(Play.Window<Window_Result>(WindowName.Window_Result));
        Play.Seconds(1);

        Window_Result result = Play.Window<Window_Result>(WindowName.Window_Result);
        Assert.True(result.gameObject.activeSelf);
        Assert.True(result.m_ResultGos[0].activeSelf);
        Assert.True(result.m_NextGo.activeSelf);
        // Saved progress becomes the number of the mission just won.
        Assert.Equal(1, GameDataManager.Mission);
        Assert.Equal(Play.Text("194"), result.CastText[14].text);

        result.Btn_Next();
        Assert.False(result.gameObject.activeSelf);
        Assert.Equal(MissionName.Mission2, MissionManager.Instance.m_MissionNow.m_MissionName);
    }

    [Fact]
    public void SuccessNeverLowersProgressAndTheLastMissionHasNoNext()
    {
        // Progress starts at 5. Winning mission 16 raises it to 16, and winning mission 2
        // afterwards must leave it there.
        Play.Start(mission: 5);
        GameManager.Instance.StartMission(MissionName.Mission16);
        Window_Result.Succ();
        Window_Result result = Play.Window<Window_Result>(WindowName.Window_Result);
        Assert.Equal(16, GameDataManager.Mission);
        Assert.False(result.m_NextGo.activeSelf);
        Window_Result.PallAll();
        Assert.True(result.PassLevelPanel.activeSelf);

        result.Btn_Restart();
        Assert.Equal(MissionName.Mission16, MissionManager.Instance.m_MissionNow.m_MissionName);
        GameManager.Instance.StartMission(MissionName.Mission2);
        Window_Result.Succ();
        Assert.Equal(16, GameDataManager.Mission);
        // The second success hides the all-passed panel that PallAll showed.
        Assert.False(result.PassLevelPanel.activeSelf);
    }

    [Fact]
    public void FailuresCountOutsideMission1AndShowTheChosenSceneAndItsRecord()
    {
        Play.Start(mission: 2);
        // The counter is zeroed so the counts below start from a known value; failing Mission1
        // must not add to it.
        GameDataManager.failureCount = 0;
        GameManager.Instance.StartMission(MissionName.Mission1);
        Window_Result.Fail();
        Assert.Equal(0, GameDataManager.failureCount);

        GameManager.Instance.StartMission(MissionName.Mission3);
        // The argument picks the fail scene: screen 1 of m_ResultGos shows, only animation 3
        // shows, and the unlock button gets that scene's sprite and text.
        Window_Result.Fail(3);
        Window_Result result = Play.Window<Window_Result>(WindowName.Window_Result);
        Assert.Equal(1, GameDataManager.failureCount);
        Assert.True(result.m_ResultGos[1].activeSelf);
        Assert.True(result.m_FailAnim[3].activeSelf);
        Assert.False(result.m_FailAnim[2].activeSelf);
        Assert.Same(result.BtnUnlockSprite[3], result.BtnUnlock.sprite);
        Assert.Equal(Play.Text("203"), result.UnLockText.text);
        Assert.True(result.NewPic.enabled);
        // Opening the locked popup for scene 5 shows text 205, and closing it must keep the
        // new-picture mark.
        result.Btn_LockFailPop(5);
        Assert.Equal(Play.Text("205"), result.LockText.text);
        result.Btn_UnLockFailPop(5);
        Assert.True(result.NewPic.enabled);

        // Saving the scene's record first makes the records view show scene 3 unlocked, and
        // opening that view clears the new-picture mark.
        GameDataManager.SaveSetting("M3Crab", "1");
        result.Btn_AchOpen();
        Assert.True(result.AchieveBG.activeSelf);
        Assert.True(result.m_PopFailAnim[3].activeSelf);
        Assert.False(result.m_AchLock[3].gameObject.activeSelf);
        Assert.False(result.NewPic.enabled);
        result.Btn_AchClose();
        Assert.False(result.AchieveBG.activeSelf);

        // The count was 1, so two more failures would make 3, and the test expects it back at 0.
        Window_Result.Fail(3);
        Window_Result.Fail(3);
        Assert.Equal(0, GameDataManager.failureCount);
        result.Btn_Other();
        Assert.True(Play.Window<Window_Start>(WindowName.Window_Start).gameObject.activeSelf);
        Assert.False(result.gameObject.activeSelf);
    }

    [Fact]
    public void ResumingDuringPlayOpensThePauseAndAPendingRatingPaysTwoGold()
    {
        Play.Start(mission: 1);
        // Resuming at the start menu opens no pause; only resuming inside a mission does.
        EngineHost.ApplicationPause(false);
        Assert.Null(Play.Window<Window_Pause>(WindowName.Window_Pause));

        GameManager.Instance.StartMission(MissionName.Mission1);
        // A pending rating plus a resume is expected to pause time. Once the pause is closed,
        // after 48 frames the game should pay 2 gold and mark itself rated.
        GameDataManager.IsAppriseLoading = true;
        EngineHost.ApplicationPause(false);
        Window_Pause pause = Play.Window<Window_Pause>(WindowName.Window_Pause);
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Play.Text("141"), pause.title.text);

        pause.Btn_CloseWindow();
        Assert.Equal(1, Time.timeScale);
        Play.Seconds(1.6f);
        Assert.Equal(2, GameDataManager.Gold);
        Assert.True(GameDataManager.IsApprise);

        // The first resume after a reward ad opens no pause, and the next resume does.
        NorvarioSDK.Instance.LoadRewardAdForTest();
        AdManager.Instance.ShowRewardAd(watched => { });
        EngineHost.ApplicationPause(false);
        Assert.False(pause.gameObject.activeSelf);
        EngineHost.ApplicationPause(false);
        Assert.True(pause.gameObject.activeSelf);

        pause.Btn_CloseWindow();
        // Once the mission is won, resuming opens no pause.
        Window_Result.Succ();
        EngineHost.ApplicationPause(false);
        Assert.False(pause.gameObject.activeSelf);
    }

    [Fact]
    public void ARewardAdPaysOnceWhenOneIsReadyAndOtherwiseSaysItIsNotReady()
    {
        Play.Start(mission: 1);
        // With no ad loaded, Yes pays nothing and keeps the dialog open showing text 13.
        Window_CW cw = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
        cw.ShowADConfirm();
        cw.Btn_CWYes();
        Assert.Equal(0, GameDataManager.Gold);
        Assert.True(cw.gameObject.activeSelf);
        Assert.Equal(Play.Text("13"), cw.m_CWContent.text);

        // With one ad loaded, two confirms pay a single gold and count a single ad, and the store
        // label shows the new total.
        NorvarioSDK.Instance.LoadRewardAdForTest();
        cw.ShowADConfirm();
        cw.Btn_CWYes();
        cw.ShowADConfirm();
        cw.Btn_CWYes();
        Assert.Equal(1, GameDataManager.Gold);
        Assert.Equal(1, GameDataManager.AdCount);
        Assert.Equal("1", Play.Window<Window_Store>(WindowName.Window_Store).m_Gold.text);
    }

    [Fact]
    public void InterstitialsShowAtMostEvery240SecondsAndOnlyWhileAdsAreOn()
    {
        Play.Start(mission: 3);
        int asked = NorvarioSDK.Instance.m_InterstitialRequests;
        // Starting a mission right after launch asks for no interstitial.
        GameManager.Instance.StartMission(MissionName.Mission2);
        Assert.Equal(asked, NorvarioSDK.Instance.m_InterstitialRequests);

        // 241 s is 7230 frames, just past the 240 s gap, and only one of the next two starts asks
        // for an interstitial.
        Play.Seconds(241);
        GameManager.Instance.StartMission(MissionName.Mission3);
        GameManager.Instance.StartMission(MissionName.Mission2);
        Assert.Equal(asked + 1, NorvarioSDK.Instance.m_InterstitialRequests);

        // With ads off, no request is made even past the gap; the flag is set back before the
        // assertion.
        GameDataManager.IsShowAd = false;
        Play.Seconds(241);
        GameManager.Instance.StartMission(MissionName.Mission3);
        GameDataManager.IsShowAd = true;
        Assert.Equal(asked + 1, NorvarioSDK.Instance.m_InterstitialRequests);
    }
}
