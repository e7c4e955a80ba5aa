/*
 * Checks paid hints bought from the bag window, step hints from the tips window, and the store
 * with its ad limit. Gold and hint counts are read and set through GameDataManager. Each test
 * starts a fresh save and sets gold or hints directly before acting.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Opens Mission2 on a save with progress 2 and the given gold, taps the bag's hint button, and
    /// returns the hint window that opens.
    /// </summary>
    static Window_AlreadyBuyTip OpenHints(int gold)
    {
        Play.Start(mission: 2);
        GameManager.Instance.StartMission(MissionName.Mission2);
        GameDataManager.Gold = gold;
        Play.Window<Window_Bag>(WindowName.Window_Bag).Btn_Tip();
        return Play.Window<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    [Fact]
    public void HintsAreBoughtWithGoldRememberedAndPagedThrough()
    {
        Window_AlreadyBuyTip tips = OpenHints(100);
        // The first hint is offered at 30 gold, and the open window stops time.
        Assert.True(tips.firstBuyPanel.activeSelf);
        Assert.Contains("30", tips.firstBuyPanelText.text);
        Assert.Equal(0, Time.timeScale);

        // 100 minus 30 leaves 70. The next hint is priced 50, so paging on leaves 20.
        tips.Btn_FirstPanelBuyTip();
        Assert.Equal(70, GameDataManager.Gold);
        Assert.True(tips.tipPanel.activeSelf);
        Assert.Equal(Play.Text("302"), tips.m_TipsContent.text);
        Assert.True(tips.m_NextBuyImage.activeSelf);
        Assert.Equal("50", tips.m_NextTipGold.text);

        tips.OnBtnNextTouch();
        Assert.Equal(20, GameDataManager.Gold);
        Assert.Equal(Play.Text("303"), tips.m_TipsContent.text);
        // After the second hint no further purchase is offered. Paging back costs nothing, and
        // both bought ids are remembered in order.
        Assert.False(tips.m_NextBuyImage.activeSelf);
        tips.OnBtnPreTouch();
        Assert.Equal(Play.Text("302"), tips.m_TipsContent.text);
        Assert.Equal(new[] { "T02_1", "T02_2" }, TipManager.Instance.GetMissionAreadyBuyTips(2));

        tips.Btn_Close();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AHintWhoseConditionsAreMetIsNoLongerOffered()
    {
        Window_AlreadyBuyTip tips = OpenHints(100);
        // Closing without buying, then meeting the first hint's condition, makes the next offer
        // show the second price of 50.
        tips.Btn_FirstPanelClose();
        GameDataManager.SetOperation("Cat2Go");

        Play.Window<Window_Bag>(WindowName.Window_Bag).Btn_Tip();

        Assert.Contains("50", tips.firstBuyPanelText.text);
    }

    [Fact]
    public void TooLittleGoldForAHintSendsToTheShop()
    {
        Window_AlreadyBuyTip tips = OpenHints(10);
        // 10 gold is short of 30, so a dialog titled with text 6 appears. Yes swaps the hint
        // window for the store without charging.
        tips.Btn_FirstPanelBuyTip();
        Window_CW cw = Play.Window<Window_CW>(WindowName.Window_CW);
        Assert.Equal(Play.Text("6"), cw.m_CWTitleText.text);

        cw.Btn_CWYes();
        Assert.False(tips.gameObject.activeSelf);
        Assert.True(Play.Window<Window_Store>(WindowName.Window_Store).gameObject.activeSelf);
        Assert.Equal(10, GameDataManager.Gold);

        // 40 gold buys the first hint and leaves 10, short of the 50 for the next. Each refused
        // attempt is cancelled, and with exactly 50 the purchase leaves 0.
        tips = OpenHints(40);
        tips.Btn_FirstPanelBuyTip();
        tips.OnBtnNextTouch();
        Play.Window<Window_CW>(WindowName.Window_CW).Btn_CWCancel();
        tips.OnBtnNextTouch();
        Play.Window<Window_CW>(WindowName.Window_CW).Btn_CWCancel();
        GameDataManager.Gold = 50;
        tips.OnBtnNextTouch();
        Assert.Equal(0, GameDataManager.Gold);
        Assert.Equal(Play.Text("303"), tips.m_TipsContent.text);
    }

    [Fact]
    public void StepHintsCostHintsFromTheTableAndTooFewSendToTheShop()
    {
        // The step limit is set on the prefab before it is instantiated, so the live mission has
        // three steps.
        Play.Start(mission: 2, fill: () => Play.Prefab<Mission2>("Mission2").m_StepMax = 3);
        GameManager.Instance.StartMission(MissionName.Mission2);
        Window_Tips tips = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
        Window_CW cw = Play.Window<Window_CW>(WindowName.Window_CW);
        // Opening the tips window asks to spend 1 hint. With none held, Yes leads to the shop
        // dialog and unlocks nothing.
        Assert.Contains("1", cw.m_CWContent.text);
        cw.Btn_CWYes();
        Assert.Equal(Play.Text("6"), cw.m_CWTitleText.text);
        Assert.False(GameDataManager.IsUnlockTip("1-1"));

        // Two hints pay for steps 1-1 and 1-2, at X1 each.
        GameDataManager.RewardTip(2);
        tips.Open();
        cw.Btn_CWYes();
        Assert.True(GameDataManager.IsUnlockTip("1-1"));
        Assert.Equal("1-1", tips.m_TipImage.sprite.name);
        Assert.Equal("X1", tips.m_ConsumeText.text);

        // Moving the current step to 2 lets Next reach step 1-2, which spends the second hint and
        // leaves none for the shop check.
        MissionManager.Instance.m_MissionNow.m_StepNow = 2;
        EngineHost.Send(tips, "Btn_Next");
        Assert.Equal("1-2", tips.m_TipImage.sprite.name);
        Assert.True(GameDataManager.IsUnlockTip("1-2"));
        Assert.False(GameDataManager.UseTipShop(1));
        tips.Btn_Prev();
        Assert.Equal("1-1", tips.m_TipImage.sprite.name);
    }

    [Fact]
    public void TipFunctionsFindUnlockedAndOpenStepsInOrder()
    {
        Play.Start(mission: 2, fill: () => Play.Prefab<Mission2>("Mission2").m_StepMax = 4);
        GameManager.Instance.StartMission(MissionName.Mission2);
        // Steps 2 and 4 are unlocked with the player on step 3. The calls below are pinned to
        // these exact returns, including 0 after the last step, 4.
        GameDataManager.SetUnlockTip("1-2");
        GameDataManager.SetUnlockTip("1-4");
        MissionManager.Instance.m_MissionNow.m_StepNow = 3;

        Assert.Equal(new[] { 2, 4 }, GameDataManager.getMissionTipUnlock());
        Assert.Equal(1, GameDataManager.GetMissionFirstTipIndex(new[] { 2, 4 }));
        Assert.Equal(3, GameDataManager.getMissionNextTipIndex(1));
        Assert.Equal(4, GameDataManager.getMissionNextLockTipIndex(2));
        Assert.Equal(0, GameDataManager.getMissionNextLockTipIndex(4));
        // Unlocking step 1-3 for one hint with none held fails, leaves the step locked and opens
        // the dialog.
        Assert.False(GameDataManager.UnlockTip("1-3", 1));
        Assert.False(GameDataManager.IsUnlockTip("1-3"));
        Assert.True(Play.Window<Window_CW>(WindowName.Window_CW).gameObject.activeSelf);
    }

    [Fact]
    public void TheStoreShowsGoldStopsTimeAndGivesNothingWithoutAnAd()
    {
        Play.Start(mission: 4);
        // Opening the store stops time and shows this gold and the like button on an unrated save.
        GameDataManager.Gold = 5;
        Window_Store store = WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Assert.Equal("5", store.m_Gold.text);
        Assert.Equal(Play.Text("17"), store.m_Title.text);
        Assert.Equal(Play.Text("143"), store.TapWatchText.text);
        Assert.Equal(0, Time.timeScale);
        Assert.True(store.m_TapLikeGo.activeSelf);

        store.Btn_WatchAd();
        Assert.Equal(5, GameDataManager.Gold);
        store.Btn_Like();
        Assert.True(GameDataManager.IsAppriseLoading);
        // Confirming the rating marks it done and sets the hint count to AppConst.Evaluate.
        store.Btn_Evaluate();
        Play.Window<Window_CW>(WindowName.Window_CW).Btn_CWYes();
        Assert.True(GameDataManager.IsApprise);
        Assert.Equal(AppConst.Evaluate, GameDataManager.TipCount);

        // The close callback is counted over two closes and is expected to run once. The reopened
        // store hides the like button after the rating.
        int closed = 0;
        store.m_CloseCallBack = () => closed++;
        store.Btn_CloseWindow();
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Assert.False(store.m_TapLikeGo.activeSelf);
        store.Btn_CloseWindow();
        Assert.Equal(1, closed);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AfterTwentyAdsTheStoreCountsDownAnHourThenResets()
    {
        Play.Start(mission: 3);
        // Twenty ads reach the limit, so the store shows a countdown. The pattern allows for a few
        // seconds of clock passing.
        GameDataManager.AdCount = 20;
        Window_Store store = WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Assert.False(store.m_TapLikeGo.activeSelf);
        EngineHost.Step();
        Assert.Matches("^(01:00:00|00:59:5[0-9])$", store.m_WaitText.text);

        store.Btn_WatchAd();
        Assert.True(store.WaitPop.activeSelf);
        Assert.Equal(Play.Text("107"), store.m_AdCeiling.text);

        // Seconds since 1970 by the local clock. A stored time 3601 s old is one second past the
        // hour, so the next frame clears the ad count and the stored time.
        long now = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
        PlayerPrefs.SetString("AdCellTime", (now - 3601).ToString());
        EngineHost.Step();
        Assert.Equal(0, GameDataManager.AdCount);
        Assert.Equal("0", PlayerPrefs.GetString("AdCellTime", ""));
    }
}
