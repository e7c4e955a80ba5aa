/*
 * Two xUnit tests start the game through Play.Start, once with no progress and once with mission 3
 * reached, then check which window is open, the current mission and the lock icons.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewSaveOpensMission1WithTheBagAndNoTipButton()
    {
        Play.Start();

        Assert.Equal(MissionName.Mission1, MissionManager.Instance.m_MissionNow.m_MissionName);
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        Assert.True(bag.gameObject.activeInHierarchy);
        Assert.False(bag.BtnTip.gameObject.activeSelf);
        Assert.Null(Play.Window<Window_Start>(WindowName.Window_Start));
        Assert.Equal("true", GameDataManager.GetSetttingData("FirstGame", ""));
    }

    [Fact]
    public void SaveWithProgressOpensTheStartMenuWithReachedMissionsUnlocked()
    {
        Play.Start(mission: 3);

        Window_Start start = Play.Window<Window_Start>(WindowName.Window_Start);
        Assert.True(start.gameObject.activeInHierarchy);
        Assert.Null(MissionManager.Instance.m_MissionNow);
        // Lock 3 hidden while lock 4 shows puts the unlock boundary exactly at the mission passed
        // to Play.Start.
        Assert.False(start.m_MissionLock[3].gameObject.activeSelf);
        Assert.True(start.m_MissionLock[4].gameObject.activeSelf);
    }
}
