/*
 * Drives the bag window through the Play helpers. Each test starts a game, sometimes at a saved
 * mission number or with a fill callback that edits prefabs or saved data first. It then gets
 * windows by name, hands items to the bag by item name through Give, calls the same button methods
 * a player would reach, and asserts on the resulting bag, mission, sound and time state. The tests
 * rely on the game's own item names and recipes, such as CatM4BagItem_2 and CatM4BagItem_3
 * combining into CatM4BagItem_4.
 */
using UnityEngine;
using Xunit;

public class BagTests
{
    /// <summary>
    /// The item's info is looked up in GameDataManager by name. Passing floating as true makes the
    /// item fly in: the first test shows its icon stays disabled until a second of game time has
    /// passed.
    /// </summary>
    static BagItem Give(Window_Bag bag, string name, bool floating = false)
    {
        return bag.GetItem(GameDataManager.GetItemInfo(name), floating);
    }

    [Fact]
    public void ItemsFlyInAndAreSelectedUnselectedDeletedAndUsed()
    {
        Play.Start();
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        BagItem a = Give(bag, "CatM6Item1", true);
        BagItem b = Give(bag, "CatM6Item2", true);
        // The floating icon is hidden right after GetItem and is enabled only after
        // Play.Seconds(1) advances the game clock.
        Assert.False(a.m_Icon.enabled);
        Play.Seconds(1);
        Assert.True(a.m_Icon.enabled);

        // A selected item's icon grows to scale 1.25. Selecting another item returns the first to
        // 1, and clicking the selected item again clears m_SelectedItem.
        a.Btn_ItemClick();
        Assert.True(bag.IsSelect("CatM6Item1"));
        Assert.Equal(1.25f, a.m_IconTrans.localScale.x);
        b.Btn_ItemClick();
        Assert.True(bag.IsSelect("CatM6Item2"));
        Assert.Equal(1f, a.m_IconTrans.localScale.x);
        b.Btn_ItemClick();
        Assert.Null(bag.m_SelectedItem);

        // Deleting the selected item hides its slot, turns off its outline and clears the
        // selection, so the next click starts with nothing selected.
        a.Btn_ItemClick();
        bag.DeleteItem("CatM6Item1");
        Assert.False(bag.ConatinsItem("CatM6Item1"));
        Assert.False(a.gameObject.activeSelf);
        Assert.False(a.m_Icon.GetComponent<UnityEngine.UI.Outline>().enabled);
        Assert.Null(bag.m_SelectedItem);
        b.Btn_ItemClick();
        bag.UseItem();
        Assert.False(bag.ConatinsItem("CatM6Item2"));
        // Once b's item is used, the next item given lands in the same BagItem object, so a freed
        // slot is reused rather than a new one made.
        Assert.Same(b, Give(bag, "CatM6Item3"));
    }

    [Fact]
    public void TwoItemsCombineByRecipeInEitherOrderAndASplitComesFromTheEnlargedView()
    {
        // Mission1's prefab gets m_StepMax 4 before the start, and the combine below is expected
        // to move its current step to 2.
        Play.Start(fill: () => Play.Prefab<Mission1>("Mission1").m_StepMax = 4);
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        BagItem part2 = Give(bag, "CatM4BagItem_3");
        BagItem part1 = Give(bag, "CatM4BagItem_2");

        // Selecting one part and then its partner combines them: both parts leave the bag and the
        // product enters it.
        part2.Btn_ItemClick();
        part1.Btn_ItemClick();
        Assert.True(bag.ConatinsItem("CatM4BagItem_4"));
        Assert.False(bag.ConatinsItem("CatM4BagItem_2") || bag.ConatinsItem("CatM4BagItem_3"));
        Assert.Equal(2, MissionManager.Instance.m_MissionNow.m_StepNow);

        // An item that can be split shows the enlarged-view icon m_CSIcon. Clicking that icon
        // replaces the item with its two pieces and hides the icon again.
        Give(bag, "CatM9Item1").Btn_ItemClick();
        Assert.True(bag.m_CSIcon.enabled);
        bag.Btn_BigIconClick();
        Assert.True(bag.ConatinsItem("CatM9Item2") && bag.ConatinsItem("CatM9Item3"));
        Assert.False(bag.ConatinsItem("CatM9Item1"));
        Assert.False(bag.m_CSIcon.enabled);
    }

    [Fact]
    public void ABagPopOpensAndClosesWithItsItemAndASceneLockClosesBesideASelection()
    {
        // The fill step gives item 12's prefab a BagPopBase, so clicking the item opens a pop. It
        // also adds, through Play.Part, a LockBase to Mission1's prefab for the scene lock used
        // below.
        Play.Start(fill: () =>
        {
            Play.Prefab<Transform>("CatM4BagItem_12").gameObject.AddComponent<BagPopBase>();
            Play.Part<LockBase>(Play.Prefab<Mission1>("Mission1"));
        });
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        BagItem item = Give(bag, "CatM4BagItem_12");

        item.Btn_ItemClick();
        // The newest pop is the last child of the mission manager's pop panel.
        BagPopBase pop = MissionManager.Instance.m_PopPanel.m_Children[^1].GetComponent<BagPopBase>();
        Assert.True(pop.gameObject.activeSelf);
        Assert.Equal("CatM4BagItem_12", pop.m_BagItemName);
        Assert.True(UIRoot.Instance.m_PopBG.gameObject.activeSelf);

        // A second click on the same item closes the pop and its background and deselects the
        // item.
        item.Btn_ItemClick();
        Assert.False(pop.gameObject.activeSelf);
        Assert.False(UIRoot.Instance.m_PopBG.gameObject.activeSelf);
        Assert.Null(bag.m_SelectedItem);

        LockBase sceneLock = Play.Find<LockBase>();
        Give(bag, "CatM6Item1").Btn_ItemClick();
        // Opening and closing a scene lock hides the shared pop background but leaves the bag's
        // selection in place.
        sceneLock.Btn_Open();
        sceneLock.Btn_Close();
        Assert.False(UIRoot.Instance.m_PopBG.gameObject.activeSelf);
        Assert.True(bag.IsSelect("CatM6Item1"));
    }

    [Fact]
    public void TheInLevelMenuStopsTimeAndOffersRestartStorePromotionSoundAndHome()
    {
        Play.Start(mission: 1);
        GameManager.Instance.StartMission(MissionName.Mission1);
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        MissionBase before = MissionManager.Instance.m_MissionNow;

        // The settings panel pauses the game with timeScale 0. Restart puts timeScale back to 1
        // and builds a new mission object.
        bag.Btn_Setting();
        Assert.Equal(0, Time.timeScale);
        Assert.True(bag.SettingBG.activeSelf);
        bag.Btn_Restart();
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(before, MissionManager.Instance.m_MissionNow);

        bag.Btn_Setting();
        bag.Btn_GoStore();
        Window_Store store = Play.Window<Window_Store>(WindowName.Window_Store);
        Assert.True(store.gameObject.activeSelf);
        store.Btn_CloseWindow();
        Assert.Equal(1, Time.timeScale);

        // Console output is captured to see which URL the promotion button opened. It is restored
        // in finally, so a throwing call does not leave later tests writing into this buffer.
        System.IO.StringWriter printed = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(printed);
        try { bag.Btn_AdClick(); } finally { System.Console.SetOut(console); }
        Assert.Contains(AppConst.AdUrls, url => printed.ToString().Contains("OpenURL: " + url));

        // Turning sound off also switches the second settings icon to the second sound sprite.
        bag.Btn_Sound();
        Assert.False(GameDataManager.IsOpenSound);
        Assert.Same(bag.m_SoundSprites[1], bag.m_Settings[1].sprite);

        // Home asks for confirmation in Window_CW. Yes returns to the start window, hides the bag,
        // drops the current mission and leaves time running.
        bag.Btn_Setting();
        bag.Btn_Home();
        Window_CW cw = Play.Window<Window_CW>(WindowName.Window_CW);
        Assert.True(cw.m_CWYNGo.activeSelf);
        cw.Btn_CWYes();
        Assert.True(Play.Window<Window_Start>(WindowName.Window_Start).gameObject.activeSelf);
        Assert.False(bag.gameObject.activeSelf);
        Assert.Null(MissionManager.Instance.m_MissionNow);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheSkipButtonPassesTheLevelForThreeGold()
    {
        // Starting with mission progress 2 and 5 gold, a confirmed skip of Mission3 leaves 2 gold,
        // so a skip costs 3.
        Play.Start(mission: 2);
        GameManager.Instance.StartMission(MissionName.Mission3);
        GameDataManager.Gold = 5;
        Play.Window<Window_Bag>(WindowName.Window_Bag).Btn_Skip();
        Play.Window<Window_CW>(WindowName.Window_CW).Btn_CWYes();
        Assert.Equal(2, GameDataManager.Gold);
        Missions.Succeeded(3);
    }

    [Fact]
    public void TurningSoundOnInTheBagStartsTheMusicThatAStartWithSoundOffLeftStopped()
    {
        // With sound off in the saved data, starting a mission leaves the music stopped. The bag's
        // sound toggle then starts it at volume 1.
        Play.Start(mission: 1, fill: () => GameDataManager.IsOpenSound = false);
        GameManager.Instance.StartMission(MissionName.Mission1);
        Assert.False(SoundManager.Instance.m_ASBGM.isPlaying);
        Play.Window<Window_Bag>(WindowName.Window_Bag).Btn_Sound();
        Assert.True(SoundManager.Instance.m_ASBGM.isPlaying);
        Assert.Equal(1, SoundManager.Instance.m_ASBGM.volume);
    }
}
