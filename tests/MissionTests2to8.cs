/*
 * Runs missions two through eight, plus three shared scene components, through their success and
 * failure paths as xUnit facts. Each Open helper passes Missions.Open a callback that attaches the
 * Image, Button and child components the mission code uses. The test then selects items with
 * Missions.Select, calls the mission's handlers in order, and advances time with Play.Seconds or
 * EngineHost.Step. It checks active objects, saved operation flags and the outcome passed to
 * Missions.Succeeded or Missions.Failed. A selection has to be made before the handler that reads
 * it. Facts covering several failures reopen the mission before each case, so every path starts
 * from a fresh scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests2to8
{
    /// <summary>
    /// Gives the second cat an Image and the fish a Button before the mission starts, so those
    /// components exist when the handlers below are called.
    /// </summary>
    static Mission2 OpenMission2()
    {
        return Missions.Open<Mission2>(p =>
        {
            p.m_Cat2.gameObject.AddComponent<Image>();
            p.m_Fish.AddComponent<Button>();
        });
    }

    [Fact]
    public void Mission2SucceedsWhenTheBoyTookTheOtherCatAway()
    {
        Mission2 m = OpenMission2();
        // Order matters here: the other cat is sent away first, and only after its 2.1 seconds is
        // the ball shown and the fish eaten. The failure fact below eats the fish without this
        // step.
        m.Cat2Go();
        Play.Seconds(2.1f);
        Assert.True(m.m_Ball.activeSelf);
        m.Btn_CatEatFish();
        Play.Seconds(2.1f);
        Missions.Succeeded(2);
        // Success also records the M2Success operation flag, which is read back from
        // GameDataManager.
        Assert.True(GameDataManager.GetOperation("M2Success"));
    }

    [Fact]
    public void Mission2FailsWhenTheOtherCatBeatsTheCatOrTheChildCatchesIt()
    {
        Mission2 m = OpenMission2();
        // Eating the fish while the other cat is still present shows the hit-cat object after 5.6
        // seconds and reports failure 0 with M2Cat2Beat.
        m.Btn_CatEatFish();
        Play.Seconds(5.6f);
        Assert.True(m.m_HitCat.activeSelf);
        Missions.Failed(0, "M2Cat2Beat");

        // Reopened so the second failure path does not start from the scene that has already
        // failed.
        m = OpenMission2();
        // Tapping the M2UseShovel spot with nothing selected shows the seize panel at once. The
        // M2Child failure follows 1.6 seconds later.
        Missions.TapWithoutItem(m, "M2UseShovel");
        Assert.True(m.m_Panel2CatSeize.activeSelf);
        Play.Seconds(1.6f);
        Missions.Failed(1, "M2Child");
    }

    [Fact]
    public void Mission2FishBasketBeforeTheOtherCatLeftFailsOnceAndGivesNothing()
    {
        Mission2 m = OpenMission2();
        // The basket OperationItem is configured in code. Its Cat2Go condition is never met
        // because the other cat is not sent away in this fact.
        OperationItem basket = Play.Part<OperationItem>(m);
        basket.m_Condition = "Cat2Go";
        basket.m_OperationName = "GetM2Fish";
        basket.m_NeedSelectItemName = "CatM6Item1";
        basket.m_GetItemNames = new[] { "CatM6Item2" };
        // Reset so the final count reflects only the two clicks made here.
        GameDataManager.failureCount = 0;
        Missions.Select("CatM6Item1");
        // With CatM6Item1 selected but the condition unmet, the click must neither add CatM6Item2
        // to the bag nor set GetM2Fish.
        basket.OnPointerClick(null);
        Assert.False(Play.Window<Window_Bag>(WindowName.Window_Bag).ConatinsItem("CatM6Item2"));
        Assert.False(GameDataManager.GetOperation("GetM2Fish"));
        Play.Window<Window_Bag>(WindowName.Window_Bag).UnSelect();
        // A second click with no selection. After both clicks and 1.6 seconds, failureCount must
        // be 2, counted from the 0 set above.
        basket.OnPointerClick(null);
        Play.Seconds(1.6f);
        Assert.Equal(2, GameDataManager.failureCount);
    }

    static Mission3 OpenMission3()
    {
        return Missions.Open<Mission3>(p =>
        {
            p.BtnOtter.AddComponent<Button>();
            // m_SleepZ gets two child images, and the otter gets a Button.
            p.m_SleepZ = Play.Children<Image>(p, 2);
        });
    }

    [Fact]
    public void Mission3SucceedsWhenTheOtterIsFedTheCrab()
    {
        Mission3 m = OpenMission3();
        // With the crab selected, the first otter tap shows the eating object. The second tap
        // leads to success after 5.1 seconds.
        Missions.Select("M3Crab");
        m.Btn_ClickOtter();
        Assert.True(m.m_OtterEatobj.activeSelf);
        m.Btn_ClickOtter();
        Play.Seconds(5.1f);
        Missions.Succeeded(3);
    }

    [Fact]
    public void Mission3FailsInTheRiverOrAtTheCrab()
    {
        Mission3 m = OpenMission3();
        // Tapping the river puts the cat in the water. After 3.6 seconds this is reported as
        // failure 2 with M3River.
        m.Btn_ClickRiver();
        Play.Seconds(3.6f);
        Assert.True(m.m_CatInWaterObj.activeSelf);
        Missions.Failed(2, "M3River");

        m = OpenMission3();
        // Using the third branch spot without an item shows the third crab after 3.1 seconds, then
        // failure 3.
        Missions.TapWithoutItem(m, "UseM3Branches3");
        Play.Seconds(3.1f);
        Assert.True(m.m_CrabObj3.activeSelf);
        Missions.Failed(3, "M3Crab");
    }

    static void OpenMission4()
    {
        Missions.Open<Mission4>(p =>
        {
            // The luggage box M4PutControl is built on the CatM4BagItem_12 prefab. It gets five
            // trigger images and a five-object array for each put state.
            M4PutControl box = Play.Add<M4PutControl>(Play.Prefab<Transform>("CatM4BagItem_12").gameObject);
            box.m_Triggers = Play.Children<Image>(box, 5);
            box.PutObject = Play.Objects(box, 5); box.Put1Object = Play.Objects(box, 5); box.Put2Object = Play.Objects(box, 5);
            box.Put3Object = Play.Objects(box, 5); box.Put4Object = Play.Objects(box, 5);
            // The accepted key is 2 then 3. PackTheFood places CatM4BagItem_2 on trigger 0 and
            // CatM4BagItem_3 on trigger 1, and the success fact then finds M4PutOK set.
            box.m_TrueKey = new[] { 2, 3 };
            // Panel2 starts hidden so the item-9 fact can see it switch on.
            box.Panel2.SetActive(false);
            box.Panel2.AddComponent<M4EndAnim>();
        });
    }

    /// <summary>The luggage box opens from the bag and takes the food.</summary>
    static M4PutControl PackTheFood()
    {
        // Selecting the box item opens the M4PutControl that Play.Find then returns. Each later
        // item must be selected before its trigger is clicked.
        Missions.Select("CatM4BagItem_12");
        M4PutControl open = Play.Find<M4PutControl>();
        Assert.True(open.gameObject.activeSelf);
        Missions.Select("CatM4BagItem_2");
        open.Btn_TriggerClick(0);
        Missions.Select("CatM4BagItem_3");
        open.Btn_TriggerClick(1);
        return open;
    }

    [Fact]
    public void Mission4SucceedsWhenTheFoodIsPackedAndTheEndAnimationRuns()
    {
        OpenMission4();
        Assert.True(Play.Window<Window_Bag>(WindowName.Window_Bag).ConatinsItem("CatM4BagItem_12"));
        M4PutControl open = PackTheFood();
        Assert.True(GameDataManager.GetOperation("M4PutOK"));

        // IsPutOK turns raycasts off on the loading background. One EngineHost.Step later they are
        // on again, so input is blocked only until the next step.
        open.IsPutOK();
        Assert.True(UIRoot.Instance.m_LoadingBg.raycastTarget == false);
        EngineHost.Step();
        Assert.True(UIRoot.Instance.m_LoadingBg.raycastTarget);
        // The end animation's finishing call is made directly, so the mission completes without
        // playing the animation.
        open.Panel2.GetComponent<M4EndAnim>().EndAnim();
        Missions.Succeeded(4);
    }

    [Fact]
    public void Mission4EndsAsSoonAsTheFoodIsPackedWhenItem9WasUsedFirst()
    {
        OpenMission4();
        // An OperationItem on the current mission is set to need CatM4BagItem_9 and to delete it
        // when used.
        OperationItem use = Play.Part<OperationItem>(MissionManager.Instance.m_MissionNow);
        use.m_OperationName = "UseCatM4BagItem_9";
        use.m_NeedSelectItemName = "CatM4BagItem_9";
        use.m_DeleteItemNames = new[] { "CatM4BagItem_9" };
        Missions.Select("CatM4BagItem_9");
        use.OnPointerClick(null);
        // With item 9 used before packing, Panel2 shows as soon as the food is packed and M4PutOK
        // is never set.
        M4PutControl open = PackTheFood();
        Assert.True(open.Panel2.activeSelf);
        Assert.False(GameDataManager.GetOperation("M4PutOK"));
    }

    [Fact]
    public void Mission4RestartedFromTheMenuBuildsItsLuggageBoxAnew()
    {
        OpenMission4();
        Missions.Select("CatM4BagItem_12");
        M4PutControl before = Play.Find<M4PutControl>();
        Missions.Select("CatM4BagItem_2");
        before.Btn_TriggerClick(0);
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        // Settings then Restart reloads the mission. The step lets the reload take effect before
        // the box is looked up again.
        bag.Btn_Setting();
        bag.Btn_Restart();
        EngineHost.Step();

        Missions.Select("CatM4BagItem_12");
        M4PutControl after = Play.Find<M4PutControl>();
        // A different instance shows the box was rebuilt. Placing only item 3 in the new box
        // leaves m_LockOpend false, so the item 2 placed before the restart did not carry over.
        Assert.NotSame(before, after);
        Missions.Select("CatM4BagItem_3");
        after.Btn_TriggerClick(1);
        Assert.False(after.m_LockOpend);
    }

    static Mission5 OpenMission5()
    {
        return Missions.Open<Mission5>(p =>
        {
            // Three sprites for m_Sprite and two for CatTakeItem. Seven animation objects each get
            // a Cat2.
            p.m_Sprite = Play.Sprites(3);
            p.CatTakeItem = Play.Sprites(2);
            foreach (GameObject go in new[] { p.snakeMove, p.SquirrelLeaveAnim, p.CatLeaveAnim, p.CatFailInsectDrop, p.CatFailSnakeDrop, p.CatFailLeavesDrop, p.CatClimbTree })
                Play.Add<Cat2>(go);
            p.Squirrel.gameObject.AddComponent<Button>();
            Play.Add<PlayFrameBySprites>(p.snakeOnTree);
            p.snakeOnTree.AddComponent<Image>();
            p.TreeButton.AddComponent<Button>();
            p.Tree.AddComponent<Image>();
            // The success object starts hidden with an M5SuccAnim, so the fact can check that it
            // appears and then finish it by hand.
            p.M5Succes.SetActive(false);
            p.M5Succes.AddComponent<M5SuccAnim>();
        });
    }

    [Fact]
    public void Mission5SucceedsWhenTheCatGetsUpTheTree()
    {
        Mission5 m = OpenMission5();
        // After 5.2 seconds of opening, the scene mask stops catching raycasts, so taps reach the
        // scene.
        Play.Seconds(5.2f);
        Assert.False(m.SenceMask.raycastTarget);
        // With the branches selected, the snake moves away instead of causing the M5Snake failure.
        Missions.Select("CatM5Branches");
        m.Btn_Snake();
        Play.Seconds(3.5f);
        Assert.True(m.snakeMove.activeSelf);
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        // Four single pine cones go into the bag. Gathering turns them into CatM5PineCones and
        // leaves none of the singles.
        for (int i = 0; i < 4; i++) bag.GetItem(GameDataManager.GetItemInfo("CatM5PineCone"), false);
        m.Btn_GetCatM5PineCones();
        Assert.False(bag.ConatinsItem("CatM5PineCone"));
        bag.UnSelect();
        Missions.Select("CatM5PineCones");
        m.UseCatM5PineCones();
        Play.Seconds(1.1f);
        m.Btn_SquirrelLeave();
        Play.Seconds(8.7f);
        Assert.True(m.Panel2.activeSelf);

        // Once Panel2 shows, the leaves, the insect and the shake are tapped in this order. The
        // shake makes the snake leave the tree.
        m.Btn_Leaves();
        m.Btn_Insect();
        m.Btn_ShakeOnTree();
        Assert.True(m.snakeLeaveTree.activeSelf);
        Missions.Select("CatM5SnakeSkin");
        // Two tree taps with the snake skin selected show the success object.
        m.Btn_Tree();
        m.Btn_Tree();
        Assert.True(m.M5Succes.activeSelf);
        m.M5Succes.GetComponent<M5SuccAnim>().DoSucc();
        Missions.Succeeded(5);
        Assert.True(GameDataManager.GetOperation("M5CatStandOnTree"));
    }

    [Fact]
    public void Mission5FailsAtTheSnakeTheSnakeOnTheTreeTheInsectAndTheBrokenTree()
    {
        Mission5 m = OpenMission5();
        // Tapping the snake with nothing selected gives failure 4 after 1.1 seconds. Each later
        // case reopens the mission and waits its own delay.
        m.Btn_Snake();
        Play.Seconds(1.1f);
        Missions.Failed(4, "M5Snake");

        m = OpenMission5();
        m.Btn_ShakeOnTree();
        Play.Seconds(1.4f);
        Missions.Failed(5, "M5SnakeOnTree");

        m = OpenMission5();
        m.Btn_Insect();
        Play.Seconds(2.4f);
        Missions.Failed(6, "M5Insect");

        m = OpenMission5();
        // Tapping the tree with nothing selected drops the leaves-fail object and breaks the tree
        // after 2.1 seconds.
        m.Btn_Tree();
        Play.Seconds(2.1f);
        Assert.True(m.CatFailLeavesDrop.activeSelf);
        Missions.Failed(7, "M5TreeBroken");
    }

    [Fact]
    public void Mission6SucceedsWhenEveryItemIsPutInTheRoom()
    {
        Mission6 m = Missions.Open<Mission6>(p =>
        {
            // Sixteen images and three cloud rects are created. The end animation object starts
            // hidden with an M4EndAnim.
            p.m_Images = Play.Children<Image>(p, 16);
            p.clouds = Play.Children<RectTransform>(p, 3);
            p.M6EndAnim.SetActive(false);
            p.M6EndAnim.AddComponent<M4EndAnim>();
        });
        Play.Seconds(0.5f);
        // Half a second in, the first cloud is no longer at y 0, so the clouds move without any
        // input.
        Assert.NotEqual(0f, m.clouds[0].localPosition.y);
        // Item 7 is placed first and sets SetCatM6Item7. Items 1 to 6 follow, and after all seven
        // SetAllItem must hold.
        Missions.Select("CatM6Item7");
        m.Btn_PutItem();
        Assert.True(GameDataManager.GetOperation("SetCatM6Item7"));
        for (int i = 1; i <= 6; i++)
        {
            Missions.Select("CatM6Item" + i);
            m.Btn_PutItem();
        }
        Assert.True(GameDataManager.GetOperation("SetAllItem"));
        Play.Seconds(3.1f);
        Assert.True(m.M6EndAnim.activeSelf);
        m.M6EndAnim.GetComponent<M4EndAnim>().EndAnim();
        Missions.Succeeded(6);
    }

    static Mission7 OpenMission7()
    {
        return Missions.Open<Mission7>(p =>
        {
            p.m_Images = Play.Children<Image>(p, 5);
            p.m_objects = Play.Objects(p, 6);
            // Of the six objects, only the one at index 3 starts active.
            foreach (GameObject go in p.m_objects) go.SetActive(go == p.m_objects[3]);
        });
    }

    [Fact]
    public void Mission7SucceedsWithTheTruePicture()
    {
        Mission7 m = OpenMission7();
        // Clears any current selection so the bag item click below selects afresh. The
        // null-conditional handles the case where nothing is selected.
        Play.Window<Window_Bag>(WindowName.Window_Bag).m_SelectedItem?.UnSelect();
        // The first BagItem found is clicked and put in the USB slot, then CatM7Item2 is put there
        // too. PutM7AllItem must be set after both.
        Play.Find<BagItem>().Btn_ItemClick();
        m.Btn_PutUSB();
        Missions.Select("CatM7Item2");
        m.Btn_PutUSB();
        Assert.True(GameDataManager.GetOperation("PutM7AllItem"));
        Missions.Select("CatM7Item4");
        m.Btn_PutPic();
        Play.Seconds(1.6f);
        Missions.Succeeded(7);
    }

    [Fact]
    public void Mission7FailsWithAWrongPicture()
    {
        Mission7 m = OpenMission7();
        // Placing a picture with nothing selected leaves object 5 inactive. A failure only follows
        // once CatM7Item3 is placed.
        m.Btn_PutPic();
        Assert.False(m.m_objects[5].activeSelf);
        Missions.Select("CatM7Item3");
        m.Btn_PutPic();
        Play.Seconds(1.6f);
        Missions.Failed(8, "M7WrongPic");
    }

    /// <summary>Mission8 with its three panels: the lightning, the eagle carrying the cat, the fall.</summary>
    static Mission8 OpenMission8()
    {
        return Missions.Open<Mission8>(p =>
        {
            p.m_Images = Play.Children<Image>(p, 3);
            p.SmallLightning.gameObject.AddComponent<Image>();
            p.BigLightning.gameObject.AddComponent<Image>();
            p.Eagle.gameObject.AddComponent<Image>();
            p.Panel2.SetActive(false);
            M8Panel2 panel2 = Play.Add<M8Panel2>(p.Panel2);
            panel2.Item = Play.Objects(panel2, 6);
            panel2.ItemRect = panel2.Item.Select(i => i.GetComponent<RectTransform>()).ToArray();
            // Spreads the six items along y -400 at x = -500 + 200 × i, from -500 for item 0 to
            // 500 for item 5.
            for (int i = 0; i < 6; i++) panel2.ItemRect[i].anchoredPosition = new Vector2(-500 + 200 * i, -400);
            panel2.Item[0].AddComponent<DG.Tweening.DOTweenAnimation>();
            panel2.EagleMonth = Play.Objects(panel2, 4);
            panel2.CatObjects = Play.Objects(panel2, 2);
            Play.Add<Cat2>(panel2.CatDrop);
            panel2.Eagle.gameObject.AddComponent<Image>();
            DragEagle eagle = Play.Add<DragEagle>(panel2.Eagle.gameObject);
            eagle.CatImages = Play.Children<Image>(eagle, 4);
            eagle.finger = Play.Children<Image>(eagle, 1);
            panel2.Panel3.SetActive(false);
            M8Panel3 panel3 = Play.Add<M8Panel3>(panel2.Panel3);
            panel3.Item = Play.Objects(panel3, 3);
            panel3.Panel4Item = Play.Objects(panel3, 3);
            panel3.Panel4.AddComponent<DG.Tweening.DOTweenAnimation>();
            // The falling cat body gets an M8CatBady linked back to panel3.
            Play.Add<M8CatBady>(panel3.Panel4CatDrop).Panel3 = panel3;
        });
    }

    [Fact]
    public void Mission8SucceedsWhenTheEagleDropsTheCatWithBothItems()
    {
        Mission8 m = OpenMission8();
        // Two cloud taps 1.1 seconds apart set M8Click.
        m.Btn_Clouds();
        Play.Seconds(1.1f);
        m.Btn_Clouds();
        Play.Seconds(1.1f);
        Assert.True(GameDataManager.GetOperation("M8Click"));
        // Steps frame by frame until Panel2 appears. The cap of 1200 steps keeps a stalled
        // transition from looping forever; the assert below then fails instead.
        for (int i = 0; i < 1200 && !m.Panel2.activeSelf; i++) EngineHost.Step();
        Assert.True(m.Panel2.activeSelf);
        // The eagle must end at y -750, checked to one decimal place.
        Assert.Equal(-750f, m.Eagle.anchoredPosition.y, 1);

        M8Panel2 panel2 = m.Panel2.GetComponent<M8Panel2>();
        Play.Seconds(3.2f);
        DragEagle eagle = panel2.Eagle.GetComponent<DragEagle>();
        // A drag from (0, 0) to (100, -550) followed by release makes the eagle let go, setting
        // M8EagleLoosen after 1.7 seconds.
        eagle.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData { position = Vector2.zero });
        eagle.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(100, -550) });
        eagle.OnEndDrag(null);
        Play.Seconds(1.7f);
        Assert.True(GameDataManager.GetOperation("M8EagleLoosen"));
        Assert.True(panel2.Panel3.activeSelf);
        Assert.Equal(-750f, panel2.CatDrop.GetComponent<Cat2>().m_RectTransform.anchoredPosition.y, 1);

        M8Panel3 panel3 = panel2.Panel3.GetComponent<M8Panel3>();
        // CatM8Item2 and CatM8Item3 are given in turn. After both, M8GiveAllItem is set and the
        // cat body's drag is 2.
        Missions.Select("CatM8Item2");
        panel3.Btn_ClickCat();
        Missions.Select("CatM8Item3");
        panel3.Btn_ClickCat();
        Assert.True(GameDataManager.GetOperation("M8GiveAllItem"));
        Assert.Equal(2, panel3.CatBody.drag);
        // The trigger is sent by name with a null collider to land the cat. The landing plays for
        // 9.1 seconds before success.
        EngineHost.Send(panel3.Panel4CatDrop.GetComponent<M8CatBady>(), "OnTriggerEnter2D", (Collider2D)null);
        Play.Seconds(9.1f);
        Missions.Succeeded(8);
    }

    [Fact]
    public void Mission8FailsWhenLightningHitsTheEagleWhenItFliesOffOrWhenTheCatFallsWithoutItems()
    {
        Mission8 m = OpenMission8();
        // A trigger on the eagle collider shows the electric effect, then failure 9 after 2.1
        // seconds.
        EngineHost.Send(m.EngleColl, "OnTriggerEnter2D", (Collider2D)null);
        Assert.True(m.EngleColl.Electriciting.activeSelf);
        Play.Seconds(2.1f);
        Missions.Failed(9, "M8EngleEletic");

        m = OpenMission8();
        M8Panel2 panel2 = m.Panel2.GetComponent<M8Panel2>();
        // Clicking props 0 to 2 and moving on lets the eagle fly off, which is failure 10.
        for (int i = 0; i < 3; i++) panel2.Btn_ClickProp(i);
        panel2.NextPlay();
        Play.Seconds(3.1f);
        Missions.Failed(10, "M8EngleFly");

        m = OpenMission8();
        M8Panel3 panel3 = m.Panel2.GetComponent<M8Panel2>().Panel3.GetComponent<M8Panel3>();
        // Landing the cat without giving any item shows the fail object after 5.1 seconds.
        EngineHost.Send(panel3.Panel4CatDrop.GetComponent<M8CatBady>(), "OnTriggerEnter2D", (Collider2D)null);
        Play.Seconds(5.1f);
        Assert.True(panel3.Panel4CatFail.activeSelf);
        Missions.Failed(11, "M8CatDrop");
    }

    [Fact]
    public void ScenePartsMoveTheCursorShowTheirTextAndPlayTheirSound()
    {
        Play.Start();
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        ComponentCursorMove cursor = new GameObject("Cursor").AddComponent<ComponentCursorMove>();
        Play.Seconds(0.25f);
        // After 0.25 seconds the cursor has moved below y -5.
        Assert.True(cursor.GetComponent<RectTransform>().anchoredPosition.y < -5);
        // While inactive, the cursor keeps its y over the next 0.2 seconds.
        cursor.gameObject.SetActive(false);
        float y = cursor.GetComponent<RectTransform>().anchoredPosition.y;
        Play.Seconds(0.2f);
        Assert.Equal(y, cursor.GetComponent<RectTransform>().anchoredPosition.y);

        GameObject top = new GameObject("Top");
        // The object is activated only after m_TextID is set, so enabling it shows text 142 in the
        // top bar.
        top.SetActive(false);
        top.AddComponent<ComponentEnableShowTop>().m_TextID = "142";
        top.SetActive(true);
        Assert.Equal(Play.Text("142"), UIRoot.Instance.m_TopText.text);
        Assert.True(UIRoot.Instance.m_TopText.gameObject.activeSelf);

        ComponentSound sound = new GameObject("Sound").AddComponent<ComponentSound>();
        sound.m_SoundName = "effect_clickBell";
        sound.OnPointerClick(null);
        // The click must add effect_clickBell as the newest one-shot on the effect source.
        Assert.Equal("effect_clickBell", SoundManager.Instance.m_ASEffect.m_OneShots[SoundManager.Instance.m_ASEffect.m_OneShots.Count - 1].name);
    }
}
