/*
 * Drives the shared confirm dialog through its skip, notice, watch-tip, shop and back-to-start
 * modes, and checks which layout shows, which text appears and which callback each button runs.
 * Each test starts mission 1 first. The tests keep using the first dialog reference after later
 * Show calls, so they depend on reopening returning the same window, with state left by one Show
 * call visible to the next.
 */
using UnityEngine;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Opens the dialog through WindowManager; callers hold on to the first result and keep
    /// asserting on it after later reopenings.
    /// </summary>
    static Window_CW Dialog()
    {
        return WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
    }

    [Fact]
    public void ASkipTakesItsYesOnlyWithThreeGoldAndOtherwiseOffersTheShop()
    {
        Play.Start(mission: 1);
        int skipped = 0, cancelled = 0;
        GameDataManager.Gold = 3;
        Window_CW cw = Dialog();
        cw.ShowSkip(3, () => skipped++, () => cancelled++);
        Assert.True(cw.m_CWYNGo.activeSelf);
        Assert.False(cw.m_CWOkGo.activeSelf);
        Assert.Equal("Skip this puzzle for 3 gold?", cw.m_CWContent.text);
        cw.Btn_CWYes();
        Assert.Equal(1, skipped);
        Assert.False(cw.gameObject.activeSelf);

        // With 2 gold against a price of 3, Yes does not run the skip: the dialog stays open with
        // a new prompt, and a second Yes opens the store.
        GameDataManager.Gold = 2;
        Dialog().ShowSkip(3, () => skipped++);
        cw.Btn_CWYes();
        Assert.Equal(1, skipped);
        Assert.True(cw.gameObject.activeSelf);
        Assert.Equal(Play.Text("7"), cw.m_CWContent.text);
        cw.Btn_CWYes();
        Assert.True(Play.Window<Window_Store>(WindowName.Window_Store).gameObject.activeSelf);

        // Cancel runs the second callback given to ShowSkip, counted separately from the skip.
        Dialog().ShowSkip(3, () => skipped++, () => cancelled++);
        cw.Btn_CWCancel();
        Assert.Equal(1, cancelled);
    }

    [Fact]
    public void NoticesUseTheOkLayoutAndDropTheLastCallbacks()
    {
        Play.Start(mission: 1);
        bool watched = false;
        Window_CW cw = Dialog();
        // The notice shown next replaces this callback, so Yes on the notice must leave watched
        // false.
        cw.ShowWatchTip(1, () => watched = true);
        cw.ShowConnectionFailed();
        Assert.True(cw.m_CWOkGo.activeSelf);
        Assert.False(cw.m_CWYNGo.activeSelf);
        Assert.Equal(Play.Text("3"), cw.m_CWTitleText.text);
        Assert.False(UIRoot.Instance.m_LoadingBg.raycastTarget);
        cw.Btn_CWYes();
        Assert.False(watched);

        cw.ShowADMaxConfirm();
        Assert.True(cw.m_CWOkGo.activeSelf);
        Assert.Equal(Play.Text("12"), cw.m_CWContent.text);
    }

    [Fact]
    public void WatchingATipUsesHintsAndGoShopHandsTheCloseActionToTheStore()
    {
        Play.Start(mission: 1);
        GameManager.Instance.StartMission(MissionName.Mission1);
        int watched = 0, closed = 0;
        // One hint is granted, so watching the tip spends it and leaves the count at 0.
        GameDataManager.RewardTip(1);
        Window_CW cw = Dialog();
        cw.ShowWatchTip(1, () => watched++);
        cw.Btn_CWYes();
        Assert.Equal(1, watched);
        Assert.Equal(0, GameDataManager.TipCount);

        // The action passed to GoShopYes does not run on Yes; it runs only once the opened store
        // is closed.
        cw.GoShopYes(() => closed++);
        cw.Btn_CWYes();
        Window_Store store = Play.Window<Window_Store>(WindowName.Window_Store);
        store.Btn_CloseWindow();
        Assert.Equal(1, closed);

        // Yes on the back-to-start prompt shows the start window and clears the current mission.
        cw.BackToStartConfirm();
        cw.Btn_CWYes();
        Assert.True(Play.Window<Window_Start>(WindowName.Window_Start).gameObject.activeSelf);
        Assert.Null(MissionManager.Instance.m_MissionNow);
    }
}
