/*
 * Runs missions nine through sixteen through their success and failure paths as xUnit facts. Each
 * Open helper passes Missions.Open a callback that adds the components and child arrays the
 * mission uses. The test then selects items, calls handlers, advances time, and checks flags,
 * windows and the reported outcome. Call builds PersistentCall entries, so UnityEvents on the
 * mission 11 buttons and on the mission 14 and 15 forms invoke mission methods by name. Fight,
 * Give and Shoot bundle the handler sequences that several facts repeat. Multi-failure facts
 * reopen the mission before each case.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MissionTests9to16
{
    /// <summary>
    /// Builds one persistent listener entry for the named method on target, with an optional string
    /// argument that defaults to empty. It is appended to an event's m_PersistentCalls.
    /// </summary>
    static PersistentCall Call(Object target, string method, string argument = "")
    {
        return new PersistentCall { m_Target = target, m_MethodName = method, m_Argument = argument };
    }

    static Mission9 OpenMission9()
    {
        return Missions.Open<Mission9>(p =>
        {
            p.m_Images = Play.Children<Image>(p, 1);
            p.Chat.AddComponent<Image>();
            Play.Add<PlayFrameBySprites>(p.Snake);
            p.Snake.AddComponent<Image>();
            p.Eat.SetActive(false);
            // Makes sure an M9StartAnim exists under the mission so the fact can end it by hand.
            Play.Part<M9StartAnim>(p);
        });
    }

    [Fact]
    public void Mission9SucceedsWhenTheTigerIsTendedAndEats()
    {
        Mission9 m = OpenMission9();
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        // The tip button stays hidden until the start animation's M9AnimEnd is called.
        Assert.False(bag.BtnTip.gameObject.activeSelf);
        Play.Find<M9StartAnim>().M9AnimEnd();
        Assert.True(bag.BtnTip.gameObject.activeSelf);

        Missions.Select("CatM9Item3");
        // With CatM9Item3 selected, the snake is hidden instead of causing the M9Snake failure.
        m.Btn_Snake();
        Assert.False(m.Snake.activeSelf);
        // The tiger gets CatM9Item2 and then CatM9Item6. After the second, the Eat object shows.
        Missions.Select("CatM9Item2");
        m.Btn_Tiger();
        Missions.Select("CatM9Item6");
        m.Btn_Tiger();
        Assert.True(m.Eat.activeSelf);
        m.SaveM9Tip11();
        m.Success();
        Play.Seconds(0.1f);
        Missions.Succeeded(9);
        Assert.True(GameDataManager.GetOperation("M9Eat"));
    }

    [Fact]
    public void Mission9FailsWhenTheSnakeIsTouched()
    {
        Mission9 m = OpenMission9();
        m.Btn_Snake();
        Play.Seconds(1.1f);
        Missions.Failed(12, "M9Snake");
    }

    static Mission10 OpenMission10()
    {
        return Missions.Open<Mission10>(p =>
        {
            p.CatPickBranches.AddComponent<Button>();
            M10Attack fight = Play.Part<M10Attack>(p);
            // The fight object is kept inactive so the fight only starts when a fact activates it
            // and steps once.
            fight.gameObject.SetActive(false);
            fight.Tiger.AddComponent<Image>();
            fight.WildBoar.AddComponent<Image>();
            // Four wild boar state sprites, seven injury images, and six skill slots, each with a
            // border image.
            fight.WildBoarState = Play.Sprites(4);
            fight.WildBoarInjured = Play.Children<Image>(fight, 7);
            fight.M_Skills = Play.Objects(fight, 6);
            fight.M_SkillsBorder = Play.Children<Image>(fight, 6);
            CompomentSkipNoLockBase skip = Play.Add<CompomentSkipNoLockBase>(fight.gameObject);
        });
    }

    /// <summary>
    /// For each index, selects the skill, attacks, and waits 2.5 seconds before the next. The
    /// seven-skill win takes 17.5 seconds.
    /// </summary>
    static void Fight(M10Attack fight, params int[] skills)
    {
        foreach (int skill in skills)
        {
            fight.Btn_Skills(skill);
            fight.Btn_Attack();
            Play.Seconds(2.5f);
        }
    }

    [Fact]
    public void Mission10SucceedsWhenTheCatCrossesTheSwampAndWinsTheFight()
    {
        Mission10 m = OpenMission10();
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        Missions.Select("CatM10Item3");
        // With CatM10Item3 selected, the swamp tap shows the board instead of dropping the cat.
        m.Btn_Swamp();
        Assert.True(m.BtnBoard.activeSelf);
        Missions.Select("CatM10Item1");
        m.Btn_CatStand();
        Missions.Select("CatM10Item2");
        m.Btn_CatPick();
        Missions.Select("CatM10Item7");
        m.Btn_CatPick();
        Assert.True(m.CatGetFish.activeSelf);
        Missions.Select("CatM10Item5");
        m.Btn_CatPackage();
        Assert.True(bag.ConatinsItem("CatM10Item6"));
        // Two CatM10Item4 are added, and two gather taps turn them into CatM10Item11 with none
        // left over.
        bag.GetItem(GameDataManager.GetItemInfo("CatM10Item4"), false);
        bag.GetItem(GameDataManager.GetItemInfo("CatM10Item4"), false);
        m.Btn_GetCatM10Item11();
        m.Btn_GetCatM10Item11();
        Assert.True(bag.ConatinsItem("CatM10Item11") && !bag.ConatinsItem("CatM10Item4"));
        m.SaveM10Tip11();
        // Items 2, 9 and 10 are placed in the bag before the fight is enabled.
        foreach (string item in new[] { "CatM10Item2", "CatM10Item9", "CatM10Item10" }) bag.GetItem(GameDataManager.GetItemInfo(item), false);

        M10Attack fight = Play.Find<M10Attack>();
        // Enabling the fight and stepping once switches the music to bgm_Attack and shows skill
        // slot 4.
        fight.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("bgm_Attack", SoundManager.Instance.m_ASBGM.clip.name);
        Assert.True(fight.M_Skills[4].activeSelf);
        // The sequence 5, 3, 2, 4, 1, 0, 0 wins. The failure fact's four attacks with skill 0
        // lose.
        Fight(fight, 5, 3, 2, 4, 1, 0, 0);
        Play.Seconds(1.5f);
        Assert.True(GameDataManager.GetOperation("M10Victory"));
        Missions.Succeeded(10);
    }

    [Fact]
    public void Mission10FailsInTheSwampOnTheWireAndInALostFight()
    {
        Mission10 m = OpenMission10();
        // Tapping the swamp with nothing selected drops the cat after 4.1 seconds.
        m.Btn_Swamp();
        Play.Seconds(4.1f);
        Missions.Failed(13, "M10Drop");

        m = OpenMission10();
        // Touching the wire gives failure 14 after 2.1 seconds.
        m.Btn_CatElectric();
        Play.Seconds(2.1f);
        Missions.Failed(14, "M10Eletic");

        m = OpenMission10();
        M10Attack fight = Play.Find<M10Attack>();
        fight.gameObject.SetActive(true);
        EngineHost.Step();
        Fight(fight, 0, 0, 0, 0);
        Play.Seconds(1);
        Assert.False(GameDataManager.GetOperation("M10Victory"));
        Missions.Failed(15, "M10Attack");
    }

    [Fact]
    public void TheFightSkipCostsThreeGoldOnceThenIsFreeAndWithoutGoldOffersTheShop()
    {
        OpenMission10();
        M10Attack fight = Play.Find<M10Attack>();
        fight.gameObject.SetActive(true);
        EngineHost.Step();
        CompomentSkipNoLockBase skip = fight.GetComponent<CompomentSkipNoLockBase>();
        // The first skip is priced at 3 gold.
        Assert.Equal("3", skip.NeedGold.text);
        // Without enough gold, the click opens Window_CW titled with text 6 and the fight is not
        // won.
        skip.SkipClick();
        Assert.Equal(Play.Text("6"), Play.Window<Window_CW>(WindowName.Window_CW).m_CWTitleText.text);
        Assert.False(GameDataManager.GetOperation("M10Victory"));

        // With 4 gold, the skip takes 3 and leaves 1, and the mission succeeds.
        GameDataManager.Gold = 4;
        skip.SkipClick();
        Play.Seconds(1.1f);
        Assert.Equal(1, GameDataManager.Gold);
        Missions.Succeeded(10);

        OpenMission10();
        // SkipM10Attack is saved as 1 before the fight is enabled, so the label reads 0 and gold
        // is 0 after the skip.
        GameDataManager.SaveSetting("SkipM10Attack", "1");
        fight = Play.Find<M10Attack>();
        fight.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("0", fight.GetComponent<CompomentSkipNoLockBase>().NeedGold.text);
        fight.GetComponent<CompomentSkipNoLockBase>().SkipClick();
        Play.Seconds(1.1f);
        Assert.Equal(0, GameDataManager.Gold);
        Missions.Succeeded(10);
    }

    /// <summary>Mission11: the opening animation hands over to the sniper panel with its three stages.</summary>
    static M11Panel1 OpenMission11()
    {
        Missions.Open<Mission11>(p =>
        {
            M11ChangePanel change = Play.Part<M11ChangePanel>(p);
            // The sniper panel is built on Panel1 and starts hidden until ChangePanel runs.
            M11Panel1 panel = Play.Add<M11Panel1>(change.Panel1);
            change.Panel1.SetActive(false);
            panel.Bullet.AddComponent<Image>();
            panel.BulletFly.AddComponent<Image>();
            panel.Line.AddComponent<Image>();
            panel.CatHand = Play.Children<Image>(panel, 2);
            // CatItem holds 15 images. The second-stage fact reads the held and thrown images at
            // indexes 6 to 13.
            panel.CatItem = Play.Children<Image>(panel, 15);
            panel.CountBullet = Play.Children<Image>(panel, 4);
            panel.BlockImage = Play.Children<Image>(panel, 2);
            panel.LeftButton.AddComponent<Image>();
            panel.RightButton.AddComponent<Image>();
            M11LeftButton left = panel.LeftButton.AddComponent<M11LeftButton>();
            // Press and release on each side button invoke the panel's Down and Up methods through
            // the persistent calls.
            left.onPress.m_PersistentCalls.Add(Call(panel, "ClickLeftDown"));
            left.onRelease.m_PersistentCalls.Add(Call(panel, "ClickLeftUp"));
            M11RightButton right = panel.RightButton.AddComponent<M11RightButton>();
            right.onPress.m_PersistentCalls.Add(Call(panel, "ClickRightDown"));
            right.onRelease.m_PersistentCalls.Add(Call(panel, "ClickRightUp"));
            panel.SuccAnim.SetActive(false);
            panel.SuccAnim.AddComponent<M11SuccessAnim>();
            panel.FailAnim.SetActive(false);
            panel.FailAnim.AddComponent<M11FailAnim>();
            Play.Add<M11BgMove>(Play.Child<RectTransform>(p, "Background").gameObject);
        });
        // ChangePanel hands over to Panel1, and the step lets it activate before Play.Find looks
        // it up.
        Play.Find<M11ChangePanel>().ChangePanel();
        EngineHost.Step();
        return Play.Find<M11Panel1>();
    }

    /// <summary>
    /// Selects the item first, because Btn_GiveItem uses the current selection.
    /// </summary>
    static void Give(M11Panel1 panel, string item)
    {
        Missions.Select(item);
        panel.Btn_GiveItem();
    }

    [Fact]
    public void Mission11SucceedsWhenEveryShotIsTurnedAside()
    {
        M11Panel1 panel = OpenMission11();
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("bgm_escape", SoundManager.Instance.m_ASBGM.clip.name);
        M11BgMove background = Play.Find<M11BgMove>();
        // The background moves on its own: 0.1 seconds later its x has changed.
        float x = background.backGroundCanvasA.anchoredPosition.x;
        Play.Seconds(0.1f);
        Assert.NotEqual(x, background.backGroundCanvasA.anchoredPosition.x);

        // Giving CatM11Item2 in the first stage leads to SecondStage1 after 18.5 seconds.
        Give(panel, "CatM11Item2");
        Play.Seconds(18.5f);
        Assert.True(panel.SecondStage1.activeSelf);
        Give(panel, "CatM11Item4");
        // After CatM11Item4, tapping insect 1 sets GetCatM11Item6 within 0.2 seconds. That item is
        // then given for the third stage.
        panel.Btn_insect(1);
        Play.Seconds(0.2f);
        Assert.True(GameDataManager.GetOperation("GetCatM11Item6"));
        Give(panel, "CatM11Item6");
        Play.Seconds(13.5f);
        Assert.True(panel.ThirdStage1.activeSelf);

        float tiger = panel.TigerRect.anchoredPosition.x;
        // Holding right for 0.5 seconds moves the tiger right. After release, x stays the same
        // over a further 0.2 seconds.
        panel.RightButton.GetComponent<M11RightButton>().OnPointerDown(null);
        Play.Seconds(0.5f);
        panel.RightButton.GetComponent<M11RightButton>().OnPointerUp(null);
        Play.Seconds(0.2f);
        float moved = panel.TigerRect.anchoredPosition.x;
        Assert.True(moved > tiger);
        Play.Seconds(0.2f);
        Assert.Equal(moved, panel.TigerRect.anchoredPosition.x);

        // A collider tagged Tree is sent to the panel's trigger. After 50 seconds the block image,
        // SuccAnim and M11Success must all be present.
        GameObject tree = new GameObject("Tree") { tag = "Tree" };
        EngineHost.Send(panel.Trigger, "OnTriggerEnter2D", tree.AddComponent<Collider2D>());
        Play.Seconds(50);
        Assert.True(panel.BlockImage[0].enabled);
        Assert.True(panel.SuccAnim.activeSelf);
        Assert.True(GameDataManager.GetOperation("M11Success"));
        panel.SuccAnim.GetComponent<M11SuccessAnim>().DoSucc();
        Missions.Succeeded(11);
    }

    [Fact]
    public void Mission11FailsWhenTheCatIsShotOrPoisoned()
    {
        M11Panel1 panel = OpenMission11();
        // Giving nothing lets the cat be shot, so FailAnim shows after 17.5 seconds.
        Play.Seconds(17.5f);
        Assert.True(panel.FailAnim.activeSelf);
        panel.FailAnim.GetComponent<M11FailAnim>().DoFail();
        Missions.Failed(16, "M11Attack");

        panel = OpenMission11();
        // CatM11Item4 in the first stage also ends in FailAnim. Time.timeScale must be back at 1.
        Give(panel, "CatM11Item4");
        Play.Seconds(17.5f);
        Assert.True(panel.FailAnim.activeSelf);
        Assert.Equal(1, Time.timeScale);

        panel = OpenMission11();
        Give(panel, "CatM11Item2");
        Play.Seconds(18.5f);
        // CatM11Item1 in the second stage is a wrong item and shows FailAnim after 12.1 seconds.
        Give(panel, "CatM11Item1");
        Play.Seconds(12.1f);
        Assert.True(panel.FailAnim.activeSelf);

        panel = OpenMission11();
        Play.Seconds(14.5f);
        // CatM11Item3 given at 14.5 seconds poisons the cat. Two seconds later time runs at normal
        // speed and input is blocked.
        Give(panel, "CatM11Item3");
        Play.Seconds(2);
        Assert.Equal(1, Time.timeScale);
        Assert.False(UIRoot.Instance.m_LoadingBg.raycastTarget);
        Missions.Failed(17, "M11Poisoning");
    }

    [Fact]
    public void TheSecondStageShowsTheThrownImageOfEachHeldItem()
    {
        // Each tuple is an item, the CatItem index shown while it is held, and the index shown
        // once thrown. For example, CatM11Item5 shows image 6 and then only image 7 after 12.1
        // seconds.
        foreach (var (item, held, thrown) in new[] { ("CatM11Item5", 6, 7), ("CatM11Item7", 10, 11), ("CatM11Item8", 12, 13) })
        {
            M11Panel1 panel = OpenMission11();
            Give(panel, "CatM11Item2");
            Play.Seconds(18.5f);
            Give(panel, item);
            Assert.True(panel.CatItem[held].enabled);
            Play.Seconds(12.1f);
            Assert.False(panel.CatItem[held].enabled);
            Assert.True(panel.CatItem[thrown].enabled);
            Assert.Equal(1, panel.CatItem.Count(i => i.enabled));
        }
    }

    static Mission12 OpenMission12()
    {
        return Missions.Open<Mission12>(p =>
        {
            p.m_Images = Play.Children<Image>(p, 4);
            p.m_Objects = Play.Objects(p, 2);
            foreach (GameObject go in p.m_Objects) go.SetActive(false);
            // Both objects start inactive. The first carries an ExchangeImage with two play
            // objects.
            Play.Add<ExchangeImage>(p.m_Objects[0]).play = Play.Objects(p.m_Objects[0].transform, 2);
        });
    }

    [Fact]
    public void Mission12SucceedsWhenTheRopeIsPulledWhileTheManLooksAway()
    {
        Mission12 m = OpenMission12();
        // The name label shows text 171.
        Assert.Equal(Play.Text("171"), m.Name.text);
        m.Btn_PlayDrive();
        Assert.True(m.DirveAnim.isPlaying);
        // Pulling the rope while the drive animation plays shows object 1 and sets M12OpenWindow.
        m.Btn_Rope();
        Assert.True(m.m_Objects[1].activeSelf);
        Assert.True(GameDataManager.GetOperation("M12OpenWindow"));
        m.Btn_ClickSucc();
        Play.Seconds(0.1f);
        Missions.Succeeded(12);
    }

    [Fact]
    public void Mission12FailsWhenTheManTurnsHisHead()
    {
        Mission12 m = OpenMission12();
        // After 3.2 seconds the man's first image is enabled. A rope pull then runs the exchange:
        // play 0 at once, play 1 after 2.1 seconds, then failure 18.
        Play.Seconds(3.2f);
        Assert.True(m.m_Images[0].enabled);
        m.Btn_Rope();
        ExchangeImage anim = m.m_Objects[0].GetComponent<ExchangeImage>();
        Assert.True(anim.play[0].activeSelf);
        Play.Seconds(2.1f);
        Assert.True(anim.play[1].activeSelf);
        Missions.Failed(18, "M12Angry");
    }

    static Mission13 OpenMission13()
    {
        return Missions.Open<Mission13>(p =>
        {
            p.BlackMask1.SetActive(false);
            p.BlackMask1.AddComponent<M4EndAnim>();
        });
    }

    [Fact]
    public void Mission13SucceedsWhenTheCatEatsTwiceAndTheBoardIsPut()
    {
        Mission13 m = OpenMission13();
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        Assert.False(bag.BtnTip.gameObject.activeSelf);
        // The tip button appears only after the 8.1-second opening.
        Play.Seconds(8.1f);
        Assert.True(bag.BtnTip.gameObject.activeSelf);

        // The first meal, the wood and the second meal run in this order. GetM13Item2 must then
        // show with M13CatEatSecond set.
        Missions.Select("CatM13Item1");
        m.Btn_Gril();
        Play.Seconds(2.1f);
        m.Btn_CatFoodBowl();
        Play.Seconds(2.6f);
        Assert.True(m.LostWood.activeSelf);
        m.Btn_ClickWood();
        m.SecondEat();
        Play.Seconds(8.1f);
        m.Btn_CatFoodBowl();
        Play.Seconds(2.6f);
        Assert.True(GameDataManager.GetOperation("M13CatEatSecond"));
        Assert.True(m.GetM13Item2.activeSelf);
        m.PutItemOK();
        Play.Seconds(8.1f);
        Assert.True(m.BlackMask1.activeSelf);
        m.BlackMask1.GetComponent<M4EndAnim>().EndAnim();
        Missions.Succeeded(13);
    }

    [Fact]
    public void Mission13FailsWhenTheCatEatsBeforeTheBell()
    {
        Mission13 m = OpenMission13();
        // Calling SecondEat straight away and then using the bowl shows the fail line and ends in
        // failure 19.
        m.SecondEat();
        Play.Seconds(2.1f);
        m.Btn_CatFoodBowl();
        Assert.True(m.FailLine.enabled);
        Play.Seconds(2.1f);
        Missions.Failed(19, "M13Disappoint");
    }

    [Fact]
    public void Mission14SucceedsWhenItsLockOpensAndTheKeyIsChanged()
    {
        Mission14 m = Missions.Open<Mission14>(p =>
        {
            M14Blank form = Play.Part<M14Blank>(p);
            form.gameObject.SetActive(false);
            // The lock form has five triggers. Trigger 0 carries input A, matching m_NameKey, and
            // m_Key is 1.
            form.m_Triggers = Play.Children<Image>(form, 5);
            form.m_Triggers[0].gameObject.AddComponent<LockClickInputItem>().str = "A";
            form.m_NameKey = "A";
            form.m_Key = 1;
            // Opening invokes ChangeItem and then Success with argument 0, in that order.
            form.m_EventTriggerOpen.m_PersistentCalls.Add(Call(p, "ChangeItem"));
            form.m_EventTriggerOpen.m_PersistentCalls.Add(Call(p, "Success", "0"));
        });
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        Play.Seconds(1);
        Assert.True(bag.ConatinsItem("CatM14Item1"));
        M14Blank form = Play.Find<M14Blank>();
        form.Btn_Open();
        Assert.True(form.gameObject.activeSelf);
        // Clicking trigger 0 and then trigger 4 opens the lock and puts CatM14Item4 in the bag.
        form.Btn_TriggerClick(0);
        form.Btn_TriggerClick(4);
        Assert.True(bag.ConatinsItem("CatM14Item4"));
        m.SaveM14Tip4();
        Play.Seconds(0.1f);
        Missions.Succeeded(14);
    }

    [Fact]
    public void Mission15SucceedsWhenTheMonkeyIsPosedAndTheVideoPlays()
    {
        Mission15 m = Missions.Open<Mission15>(p =>
        {
            p.Video.SetActive(false);
            M15MonkeyGame monkey = Play.Part<M15MonkeyGame>(p);
            monkey.m_Triggers = Play.Children<Image>(monkey, 6);
            // The key starts as six zeros and the true key differs only at index 0. The fact
            // expects one click on trigger 0 to open it and start the video.
            monkey.m_Key = new int[6];
            monkey.m_TrueKey = new[] { 1, 0, 0, 0, 0, 0 };
            monkey.MonkeyHead = Play.Children<Image>(monkey, 2);
            monkey.MonkeyTail = Play.Children<Image>(monkey, 2);
            monkey.MnekeyLeftHand = Play.Children<Image>(monkey, 6);
            monkey.MnekeyRightHand = Play.Children<Image>(monkey, 6);
            monkey.m_EventTriggerOpen.m_PersistentCalls.Add(Call(p, "PlayVideo"));
        });
        Play.Find<M15MonkeyGame>().Btn_TriggerClick(0);
        Play.Seconds(1.1f);
        Assert.True(m.Video.activeSelf);
        m.UILoading();
        m.Success();
        Play.Seconds(0.1f);
        Missions.Succeeded(15);
        Assert.True(GameDataManager.GetOperation("M15Success"));
    }

    /// <summary>Mission16: the opening, the shot at the van, then the camp.</summary>
    static Mission16 OpenMission16(int target)
    {
        return Missions.Open<Mission16>(p =>
        {
            M16StartAnim start = Play.Part<M16StartAnim>(p);
            start.Panel1.SetActive(false);
            M16Panel1 panel = Play.Add<M16Panel1>(start.Panel1);
            panel.BtnShoot.SetActive(false);
            panel.Horizontal.gameObject.SetActive(false);
            panel.Vertical.gameObject.SetActive(false);
            // All seven shoot positions are moved to (5000, 5000). Only the target index is moved
            // to (100, 100) with a 400 by 400 size.
            panel.ShootPos = Play.Children<RectTransform>(panel, 7);
            foreach (RectTransform pos in panel.ShootPos) pos.anchoredPosition = new Vector2(5000, 5000);
            panel.ShootPos[target].anchoredPosition = new Vector2(100, 100);
            panel.ShootPos[target].sizeDelta = new Vector2(400, 400);
            panel.ShootEffect = Play.Objects(panel, 10);
            panel.BtnCloseUp = Play.Objects(panel, 3);
            p.m_Objects = Play.Children<Image>(p, 5);
            p.m_Item = Play.Objects(p, 6);
            p.m_Item[0].SetActive(false);
            p.m_Item[1].SetActive(false);
            p.FailAnim = Play.Objects(p, 2);
            p.SuccAnim.SetActive(false);
            M16EndAnim end = Play.Add<M16EndAnim>(p.SuccAnim);
            p.SuccAnim.AddComponent<Animator>();
        });
    }

    static M16Panel1 Shoot()
    {
        M16StartAnim start = Play.Find<M16StartAnim>();
        // The loading background blocks input until PlayStart runs.
        Assert.True(UIRoot.Instance.m_LoadingBg.raycastTarget);
        // The step lets Panel1 activate. Two shots follow, 3 seconds and then 1 second later.
        start.PlayStart();
        EngineHost.Step();
        M16Panel1 panel = Play.Find<M16Panel1>();
        Play.Seconds(3);
        panel.Btn_ClickShoot();
        Play.Seconds(1);
        panel.Btn_ClickShoot();
        return panel;
    }

    [Fact]
    public void Mission16EndsWithPassAllWhenTheTyreIsShotAndTheCampIsSet()
    {
        // Target 3 leads to M16ShootOK. The explosion fact uses target 0.
        Mission16 m = OpenMission16(3);
        M16Panel1 panel = Shoot();
        Play.Seconds(1.6f);
        Assert.True(GameDataManager.GetOperation("M16ShootOK"));
        Assert.True(panel.BtnCloseUp[0].activeSelf);

        // The camp is set up with the clip, boxes 7 and 8, then item 5 at the tree. The end
        // animation shows and the bag window hides.
        Missions.Select("CatM16Item1");
        m.Btn_Clip();
        Assert.True(m.TentPop.activeSelf);
        Missions.Select("CatM16Item7");
        m.Btn_Box();
        Missions.Select("CatM16Item8");
        m.Btn_Box();
        Assert.True(m.RotateSkipButton.activeSelf);
        Missions.Select("CatM16Item5");
        m.Btn_Tree();
        Play.Seconds(1.6f);
        Assert.True(m.SuccAnim.activeSelf);
        Assert.False(Play.Window<Window_Bag>(WindowName.Window_Bag).gameObject.activeSelf);
        M16EndAnim end = m.SuccAnim.GetComponent<M16EndAnim>();
        // Pausing the end animation enables Skip, and playing it disables Skip. Back then opens
        // the pass-all panel on Window_Result.
        end.AnimPause();
        Assert.True(end.Skip.enabled);
        end.AnimPlay();
        Assert.False(end.Skip.enabled);
        end.Back();
        Assert.True(Play.Window<Window_Result>(WindowName.Window_Result).PassLevelPanel.activeSelf);
    }

    [Fact]
    public void Mission16FailsWhenTheVanEscapesExplodesOrTheCampGoesWrong()
    {
        OpenMission16(3);
        // Starting without shooting lets the van escape after 13.2 seconds.
        Play.Find<M16StartAnim>().PlayStart();
        Play.Seconds(13.2f);
        Missions.Failed(20, "M16Escape");

        OpenMission16(0);
        Shoot();
        Play.Seconds(2.1f);
        Missions.Failed(21, "M16Explosion");

        Mission16 m = OpenMission16(3);
        // Using the clip with nothing selected gives failure 22. Using CatM16Item2 at the tree
        // starts the fire failure.
        m.Btn_Clip();
        Play.Seconds(1.6f);
        Missions.Failed(22, "M16Clip");

        m = OpenMission16(3);
        Missions.Select("CatM16Item2");
        m.Btn_Tree();
        Play.Seconds(2.6f);
        Missions.Failed(23, "M16Fire");
    }
}
