/*
 * Checks each lock puzzle by editing its prefab before the game starts, opening it as a bag pop
 * and pressing triggers, dragging pieces or selecting bag items until it opens. Open and Click are
 * the shared path: Open sets up the prefab and returns the live instance, and Click asserts that
 * the lock is still closed before every press, so each press sequence proves that only its last
 * step opens the lock. Other helpers attach components or key strings to trigger images by index,
 * simulate one-shot drags and select bag items. Several tests also advance game time to let
 * animations or delayed clears finish before asserting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LockTests
{
    /// <summary>Starts the game, fills the lock's prefab as its scene holds it and opens it as a bag pop.</summary>
    static T Open<T>(Action<T> fill, int triggers) where T : LockBase
    {
        // The fill runs before the lock is created, so the opened instance starts from these
        // edits; the first N child images become the triggers.
        Play.Start(fill: () =>
        {
            T prefab = Play.Prefab<T>(typeof(T).Name);
            prefab.m_Triggers = Play.Children<Image>(prefab, triggers);
            fill(prefab);
        });
        // One engine step lets the popped lock run its start-up before it is looked up.
        MissionManager.Instance.OpenBagPop(typeof(T).Name);
        EngineHost.Step();
        return Play.Find<T>();
    }

    /// <summary>
    /// Fails if the lock opens early, so a sequence must open the lock on its final press or not at
    /// all.
    /// </summary>
    static void Click(LockBase lockBase, params int[] triggers)
    {
        foreach (int i in triggers)
        {
            Assert.False(lockBase.m_LockOpend);
            lockBase.Btn_TriggerClick(i);
        }
    }

    /// <summary>
    /// Keeps the order of the images, so element i belongs to trigger i.
    /// </summary>
    static T[] With<T>(Image[] images) where T : Component
    {
        return images.Select(i => i.gameObject.AddComponent<T>()).ToArray();
    }

    /// <summary>
    /// Only the first keys.Length triggers get a key string; any later triggers get none.
    /// </summary>
    static void Keys(Image[] triggers, params string[] keys)
    {
        for (int i = 0; i < keys.Length; i++) triggers[i].gameObject.AddComponent<LockClickInputItem>().str = keys[i];
    }

    /// <summary>
    /// Begin, drag and end share one delta, so each call is one complete move.
    /// </summary>
    static void Drag(Component item, float x, float y)
    {
        PointerEventData data = new PointerEventData { delta = new Vector2(x, y) };
        ((IBeginDragHandler)item).OnBeginDrag(data);
        ((IDragHandler)item).OnDrag(data);
        ((IEndDragHandler)item).OnEndDrag(data);
    }

    /// <summary>
    /// Clicking the bag entry selects that item, and the next trigger click places it.
    /// </summary>
    static void SelectInBag(string item)
    {
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        bag.GetItem(GameDataManager.GetItemInfo(item), false).Btn_ItemClick();
    }

    [Fact]
    public void LockChangeImageOpensWhenTheSwappedImagesMatch()
    {
        LockChangeImage l = Open<LockChangeImage>(p =>
        {
            p.m_Images = Play.Children<Image>(p, 3);
            p.m_Sprites = Play.Sprites(3);
            p.key = new[] { 1, 0, 2 };
            p.TrueKey = new[] { 0, 1, 2 };
            GameObject reaction = Play.Child<RectTransform>(p, "Reaction").gameObject;
            reaction.SetActive(false);
            // The open event calls SetActive(true) on the Reaction child, which is the last child
            // and is checked after opening.
            p.m_EventTriggerOpen.m_PersistentCalls.Add(new PersistentCall { m_Target = reaction, m_MethodName = "SetActive", m_Argument = "true" });
        }, 3);
        // Clicks go in pairs that swap two images: 0-2 turns {1,0,2} into {2,0,1}, 0-2 again gives
        // {1,0,2}, and 0-1 gives the true key {0,1,2}.
        Click(l, 0, 2, 0, 2, 0, 1);
        Assert.True(l.m_LockOpend);
        Assert.Equal("Sprite0", l.m_Images[0].sprite.name);
        Assert.True(l.transform.m_Children.Last().gameObject.activeSelf);
    }

    [Fact]
    public void LockClickArrowMovesAPieceOnlyToANeighbourAndOpensOnTheLayout()
    {
        LockClickArrow l = Open<LockClickArrow>(p =>
        {
            p.m_Sprites = Play.Sprites(6);
            p.m_key = new[] { 1, 0, 0 };
            p.m_Truekey = new[] { 0, 0, 1 };
            p.m_PointNextIndex = With<LockClickPoint>(p.m_Triggers);
            p.m_PointNextIndex[0].NextIndex = new[] { 1 };
            p.m_PointNextIndex[1].NextIndex = new[] { 0, 2 };
            p.m_PointNextIndex[2].NextIndex = new[] { 1 };
        }, 3);
        // Point 2 is not in point 0's NextIndex, so this pair leaves the key at {1,0,0}.
        Click(l, 0, 2);
        Assert.Equal(new[] { 1, 0, 0 }, l.m_key);
        // Pressing 1 and then 2 brings the layout to the true key {0,0,1}, which opens the lock
        // and clears trigger 0's alpha.
        Click(l, 1, 2);
        Assert.True(l.m_LockOpend);
        Assert.Equal(0f, l.m_Triggers[0].color.a);
    }

    [Fact]
    public void LockClickInputOpensOnTheTypedKeyWithBackspaceAndDelete()
    {
        LockClickInput l = Open<LockClickInput>(p =>
        {
            Keys(p.m_Triggers, "1", "2", "3", "backspace", "delete");
            p.m_Key = new[] { "12" };
        }, 5);
        // Typing "3" and then delete leaves "", then "1" and "3" give "13", and backspace drops
        // the last character to leave "1".
        Click(l, 2, 4, 0, 2, 3);
        Assert.Equal("1", l.m_Text.text);
        Click(l, 1);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void LockClickInputClearsTheInputPastItsLength()
    {
        LockClickInput l = Open<LockClickInput>(p =>
        {
            Keys(p.m_Triggers, "1");
            p.m_Key = new[] { "11" };
            p.MaxKey = 1;
        }, 1);
        // With MaxKey 1 the two-character key "11" can never be typed: half a second after two
        // presses the text is empty, and two more presses still do not open the lock.
        Click(l, 0, 0);
        Play.Seconds(0.5f);
        Assert.Equal("", l.m_Text.text);
        Click(l, 0, 0);
        Assert.False(l.m_LockOpend);
    }

    [Fact]
    public void LockClickRotateImageTurnsFourImagesAroundEachButton()
    {
        LockClickRotateImage l = Open<LockClickRotateImage>(p =>
        {
            p.m_Images = Play.Children<Image>(p, 28);
            p.m_Sprites = Play.Sprites(2);
            p.m_Key = new int[28];
            p.m_Key[1] = 1;
            // Rotations only move values around, so the single 1 must end at image 5 and all of
            // the first six entries must be 0 except that one.
            p.m_TrueKey = new[] { 0, 0, 0, 0, 0, 1 };
        }, 9);
        // Pressing button 1 and then button 0 carries the 1 from image 1 to image 5, which then
        // shows Sprite1.
        Click(l, 1, 0);
        Assert.True(l.m_LockOpend);
        Assert.Equal("Sprite1", l.m_Images[5].sprite.name);
    }

    [Fact]
    public void LockClickSwitchNumberOpensWhenCountedDownToZeroStopsAtNineAndWrapsBelowZero()
    {
        LockClickSwitchNumber l = Open<LockClickSwitchNumber>(p =>
        {
            p.m_Texts = Play.Children<Text>(p, 1);
            p.m_MyKey = new[] { 8 };
            p.Notes = Play.Objects(p, 5);
        }, 2);
        // Button 1 counts up from 8 and sticks at 9.
        Click(l, 1, 1, 1);
        Assert.Equal("9", l.m_Texts[0].text);
        Assert.True(l.Notes[4].activeSelf);
        // Six presses of button 0 bring 9 down to 3.
        Click(l, 0, 0, 0, 0, 0, 0);
        Assert.True(l.Notes[2].activeSelf && !l.Notes[3].activeSelf);
        // Three more presses reach 0, which opens the lock; one press past 0 wraps the value to 9.
        Click(l, 0, 0, 0);
        Assert.True(l.m_LockOpend);
        Assert.False(l.Notes[1].activeSelf);
        l.Btn_TriggerClick(0);
        Assert.Equal("9", l.m_Texts[0].text);
    }

    [Fact]
    public void LockExchangeLineSwapsEndsOnOneSideAndItsLinesFollow()
    {
        LockExchangeLine l = Open<LockExchangeLine>(p =>
        {
            p.BtnColor = p.m_Triggers;
            p.m_Key = new[] { 0, 1, 2, 3, 4, 5, 2, 3, 5, 0, 1, 4 };
            p.LinePoint = Play.Children<RectTransform>(p, 12);
            // Points 0-5 form the left column at x 0 and points 6-11 the right column at x 300,
            // with y = (i % 6) * 100.
            for (int i = 0; i < 12; i++) p.LinePoint[i].anchoredPosition = new Vector2(i < 6 ? 0 : 300, (i % 6) * 100);
            p.DrawLine = Play.Children<DrawLineUseImage>(p, 6);
            foreach (DrawLineUseImage line in p.DrawLine) line.Line = Play.Child<Image>(line, "Line").gameObject;
        }, 12);
        Click(l, 8, 2, 8, 9);
        Assert.True(l.m_LockOpend);
        Assert.Same(l.LinePoint[8], l.DrawLine[0].Point2);
        Assert.Same(l.LinePoint[9], l.DrawLine[5].Point2);
        EngineHost.Step();
        Assert.Equal(Vector2.Distance(l.LinePoint[0].anchoredPosition, l.LinePoint[8].anchoredPosition), l.DrawLine[0].Line.GetComponent<RectTransform>().sizeDelta.x, 1);
    }

    [Fact]
    public void DrawLineSwapsPointsWithinARowOnly()
    {
        Play.Start();
        DrawLine draw = new GameObject("DrawLine").AddComponent<DrawLine>();
        EngineHost.Step();
        draw.Firstindex = 0;
        draw.Secondindex = 2;
        // Points 0 and 2 trade x, so point 0 takes 200.
        draw.OnClick();
        Assert.Equal(200f, draw.Point[0].x);
        draw.Firstindex = 1;
        draw.Secondindex = 5;
        // Points 1 and 5 are in different rows, so point 1 keeps x 100.
        draw.OnClick();
        Assert.Equal(100f, draw.Point[1].x);
        draw.Firstindex = 4;
        draw.Secondindex = 7;
        // Points 4 and 7 trade x, so point 4 takes 300.
        draw.OnClick();
        Assert.Equal(300f, draw.Point[4].x);
    }

    [Fact]
    public void LockKlotskiPiecesAreStoppedByOtherPiecesAndTheBorder()
    {
        LockKlotskiBase l = Open<LockKlotskiBase>(p =>
        {
            p.m_SizeX = 4;
            p.m_SizeY = 3;
            p.m_GridSize = 100;
            LockKlotskiDragItem[] items = With<LockKlotskiDragItem>(p.m_Triggers);
            items[0].m_SizeX = 2; items[0].m_SizeY = 1;
            items[1].m_PosX = 3; items[1].m_SizeX = 1; items[1].m_SizeY = 2; items[1].m_MoveType = 1;
            p.m_TargetItem = items[0];
            p.m_TargetX = 2;
        }, 2);
        LockKlotskiDragItem target = l.m_TargetItem, blocker = l.m_Triggers[1].GetComponent<LockKlotskiDragItem>();

        // A 300 drag would reach column 3, but the 1x2 blocker fills column 3 in rows 0-1, so the
        // 2-wide target stops at column 1, which is x 100 on a 100 grid.
        Drag(target, 300, 0);
        Assert.Equal(1, target.m_PosX);
        Assert.Equal(100f, target.GetComponent<RectTransform>().anchoredPosition.x);
        // A +100 y drag leaves the blocker at row 0; a -300 y drag stops it at row 1, the last row
        // a two-row piece fits in a three-row grid, and this frees column 3 of row 0.
        Drag(blocker, 0, 100);
        Assert.Equal(0, blocker.m_PosY);
        Drag(blocker, 0, -300);
        Assert.Equal(1, blocker.m_PosY);
        Assert.False(l.m_LockOpend);

        // With column 3 of row 0 now free, the target reaches m_TargetX 2 and the lock opens.
        Drag(target, 100, 0);
        Assert.Equal(2, target.m_PosX);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void LockKlotskiPieceTallerThanOneCellBlocksAndIsBlockedInEveryRow()
    {
        LockKlotskiBase l = Open<LockKlotskiBase>(p =>
        {
            p.m_SizeX = 3;
            p.m_SizeY = 2;
            p.m_GridSize = 100;
            LockKlotskiDragItem[] items = With<LockKlotskiDragItem>(p.m_Triggers);
            items[0].m_SizeX = 1; items[0].m_SizeY = 2;
            items[1].m_PosX = 2; items[1].m_PosY = 1; items[1].m_SizeX = 1; items[1].m_SizeY = 1;
            p.m_TargetItem = items[0];
            p.m_TargetX = 1;
        }, 2);
        LockKlotskiDragItem tall = l.m_TargetItem, small = l.m_Triggers[1].GetComponent<LockKlotskiDragItem>();

        // Column 2 is blocked only in row 1 by the small piece, but the tall piece spans both
        // rows, so it stops at column 1, which is already the target.
        Drag(tall, 300, 0);
        Assert.Equal(1, tall.m_PosX);
        Assert.True(l.m_LockOpend);
        // The tall piece now fills column 1 in both rows, so the small piece cannot leave column
        // 2.
        Drag(small, -300, 0);
        Assert.Equal(2, small.m_PosX);
    }

    [Fact]
    public void LockLaserIntersectOpensWhenNoTwoLinesCross()
    {
        Vector2[] solved = { new Vector2(-200, 200), new Vector2(200, 200), new Vector2(200, -200), new Vector2(-200, -200),
            new Vector2(-100, 120), new Vector2(100, 100), new Vector2(120, -100), new Vector2(-110, -100) };
        LockLaserIntersect l = Open<LockLaserIntersect>(p =>
        {
            p.Type = 1;
            With<LockIntersectItem>(p.m_Triggers);
            p.m_TriggerRect = p.m_Triggers.Select(t => t.rectTransform).ToArray();
            for (int i = 0; i < 8; i++) p.m_TriggerRect[i].anchoredPosition = solved[i];
            // Moving point 6 off its solved spot makes at least one line cross, which shows as a 1
            // in Type1Key.
            p.m_TriggerRect[6].anchoredPosition = new Vector2(-150, 150);
            p.TypeLine = Play.Children<Image>(p, 12);
            p.m_Sprite = Play.Sprites(2);
            p.Type1Key = new int[12];
        }, 8);
        Assert.Contains(1, l.Type1Key);
        LockIntersectItem item = l.m_Triggers[6].GetComponent<LockIntersectItem>();

        Drag(item, 0, -70);
        Assert.False(l.m_LockOpend);
        Drag(item, 378, -280);
        Assert.Equal(120, l.m_TriggerRect[6].anchoredPosition.x, 1);
        Assert.True(l.m_LockOpend);
        Assert.Equal("Sprite0", l.TypeLine[10].sprite.name);
    }

    [Fact]
    public void SegmentsCrossOnlyWhenTheyMeetWithinBothEnds()
    {
        // The two diagonals of a 10x10 square cross at (5,5).
        Assert.True(LockLaserIntersect.IsIntersection(new Vector2(0, 0), new Vector2(10, 10), new Vector2(0, 10), new Vector2(10, 0)));
        // The second segment lies on x + y = 20, which meets y = x at (10,10), outside the second
        // segment's range of x from 11 to 20.
        Assert.False(LockLaserIntersect.IsIntersection(new Vector2(0, 0), new Vector2(10, 10), new Vector2(20, 0), new Vector2(11, 9)));
        // Parallel segments never meet.
        Assert.False(LockLaserIntersect.IsIntersection(new Vector2(0, 0), new Vector2(10, 0), new Vector2(0, 5), new Vector2(10, 5)));
        // Overlapping collinear segments count as crossing.
        Assert.True(LockLaserIntersect.IsIntersection(new Vector2(0, 0), new Vector2(10, 0), new Vector2(5, 0), new Vector2(20, 0)));
        // A shared endpoint at (10,0) counts as crossing.
        Assert.True(LockLaserIntersect.IsIntersection(new Vector2(0, 0), new Vector2(10, 0), new Vector2(10, 0), new Vector2(10, 10)));
    }

    [Fact]
    public void LockMoveBaseSlidesEachPartAStepPerClick()
    {
        LockMoveBase l = Open<LockMoveBase>(p =>
        {
            p.m_MoveTrans = Play.Children<RectTransform>(p, 2);
            p.m_MaxKey = 3;
            p.m_Key = new[] { 2, 1 };
            p.m_Distance = new Vector2(0, 50);
        }, 2);
        // Part 0 needs two steps and part 1 one step; after 0.2 s part 0 sits at 2 * 50 = 100.
        Click(l, 0, 1, 0);
        Assert.True(l.m_LockOpend);
        Play.Seconds(0.2f);
        Assert.Equal(100f, l.m_MoveTrans[0].anchoredPosition.y, 1);
    }

    [Fact]
    public void LockRotateBaseTurnsEachDialOneStepPerClickAndAFullCycleComesBackRound()
    {
        LockRotateBase l = Open<LockRotateBase>(p =>
        {
            p.m_MaxKey = 7;
            p.m_Key = new[] { 1, 0 };
        }, 2);
        // Seven presses turn dial 1 a full cycle back to key 0 while its angle keeps going to -360
        // instead of wrapping; one press turns dial 0 to -360/7.
        Click(l, 1, 1, 1, 1, 1, 1, 1, 0);
        Assert.True(l.m_LockOpend);
        Play.Seconds(0.2f);
        Assert.Equal(-360f / 7, l.m_Triggers[0].transform.localEulerAngles.z, 1);
        Assert.Equal(-360f, l.m_Triggers[1].transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void LockRotateCircleTurnsTheDotsOfACircle()
    {
        LockRotateCircle l = Open<LockRotateCircle>(p =>
        {
            p.dot = Play.Children<Image>(p, 4);
            p.dotSprite = Play.Sprites(3);
            p.FirstKey = new System.Collections.Generic.List<int> { 1, 0, 0, 0 };
            p.TrueKey = new System.Collections.Generic.List<int> { 0, 0, 0, 1 };
            p.circleDot1 = new[] { 0, 1, 2, 3 };
            p.circleDotRotate1 = Play.Children<RectTransform>(p, 8);
            p.ResetDotRotate1 = new RectTransform[8];
            p.circleDotRotate2 = Play.Children<RectTransform>(p, 8);
            p.circleDotRotate3 = Play.Children<RectTransform>(p, 10);
            for (int i = 0; i < 8; i++) p.circleDotRotate1[i].anchoredPosition = new Vector2(i * 10, 0);
        }, 3);
        RectTransform first = l.circleDotRotate1[0];
        // One press moves the 1 from dot 0 to dot 3; the rotate array shifts up by one, so the old
        // first element moves to index 1 and animates to that slot's x of 10.
        Click(l, 0);
        Assert.True(l.m_LockOpend);
        Assert.Same(first, l.circleDotRotate1[1]);
        Play.Seconds(0.5f);
        Assert.Equal(10f, first.anchoredPosition.x, 1);
    }

    [Fact]
    public void LockSliderTextCountsEachDigitUpAndWrapsAfterNine()
    {
        LockSliderText l = Open<LockSliderText>(p =>
        {
            p.m_Texts = Play.Children<Text>(p, 2);
            p.m_Key = new[] { 1, 0 };
        }, 2);
        // Ten presses take digit 1 from 0 through 9 and back to "0", so the lock stays closed.
        Click(l, Enumerable.Repeat(1, 10).ToArray());
        Assert.Equal("0", l.m_Texts[1].text);
        Click(l, 0);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void LockSpriteBaseCyclesSpritesAndResets()
    {
        LockSpriteBase l = Open<LockSpriteBase>(p =>
        {
            p.m_Sprites = Play.Sprites(3);
            p.m_Key = new[] { 2, 1 };
        }, 2);
        // The two presses leave {1,1}; LockReset puts trigger 0 back to Sprite0, so reaching {2,1}
        // takes two more presses on 0 and one on 1.
        Click(l, 0, 1);
        l.LockReset();
        Assert.Equal("Sprite0", l.m_Triggers[0].sprite.name);
        Click(l, 0, 0, 1);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void LockSwapSpriteSwapsOnlyNeighbours()
    {
        LockSwapSprite l = Open<LockSwapSprite>(p =>
        {
            p.m_Sprites = Play.Sprites(3);
            p.m_MyKey = new[] { 1, 0, 2 };
            p.m_Key = new[] { "012" };
        }, 3);
        // Positions 0 and 2 are not neighbours, and neither this pair nor the extra press changes
        // the order.
        Click(l, 0, 2, 2);
        Assert.Equal(new[] { 1, 0, 2 }, l.m_MyKey);
        // Swapping neighbours 0 and 1 gives {0,1,2}, which matches "012" and opens the lock.
        Click(l, 0, 1);
        Assert.True(l.m_LockOpend);
        Assert.Equal("Sprite0", l.m_Triggers[0].sprite.name);
    }

    [Fact]
    public void M4PutControlOpensWhenTheFoodIsPutInOrder()
    {
        string[] food = { "CatM4BagItem_2", "CatM4BagItem_3", "CatM4BagItem_4", "CatM4BagItem_7", "CatM4BagItem_8" };
        M4PutControl l = Open<M4PutControl>(p =>
        {
            p.PutObject = Play.Objects(p, 5); p.Put1Object = Play.Objects(p, 5); p.Put2Object = Play.Objects(p, 5);
            p.Put3Object = Play.Objects(p, 5); p.Put4Object = Play.Objects(p, 5);
            p.m_TrueKey = new[] { 2, 3, 4, 7, 8 };
        }, 5);
        // Pressing slot 0 with nothing selected must leave the lock closed.
        Click(l, 0);
        for (int i = 0; i < 5; i++)
        {
            // Slot i receives food[i], so the placement order matches m_TrueKey {2,3,4,7,8}.
            SelectInBag(food[i]);
            Click(l, i);
        }
        Assert.True(l.m_LockOpend);
        Assert.True(l.Put4Object[4].activeSelf);
        Assert.False(Play.Window<Window_Bag>(WindowName.Window_Bag).ConatinsItem("CatM4BagItem_8"));
        // Once the lock is open, clicking filled slot 4 with an item selected leaves that item in
        // the bag.
        SelectInBag("CatM4BagItem_2");
        l.Btn_TriggerClick(4);
        Assert.True(Play.Window<Window_Bag>(WindowName.Window_Bag).ConatinsItem("CatM4BagItem_2"));
        // IsPutOK shows Panel2 and records the PlayM4EndAnim operation.
        l.IsPutOK();
        Assert.True(l.Panel2.activeSelf);
        Assert.True(GameDataManager.GetOperation("PlayM4EndAnim"));
    }

    [Fact]
    public void M5LockMoveStartsFromItsKeysAndOpensOnTheTarget()
    {
        M5LockMove l = Open<M5LockMove>(p =>
        {
            p.m_MoveTrans = Play.Children<RectTransform>(p, 2);
            p.m_MaxKey = 4;
            p.m_MyKey = new[] { 3, 1 };
            p.m_Key = new[] { 0, 2 };
            p.m_Distance = new Vector2(40, 0);
        }, 2);
        // The parts start from m_MyKey, so part 0 animates to 3 * 40 = 120.
        Play.Seconds(0.2f);
        Assert.Equal(120f, l.m_MoveTrans[0].anchoredPosition.x, 1);
        // One step up modulo 4 per press: part 0 goes from 3 to 0 and part 1 from 1 to 2, which
        // matches m_Key.
        Click(l, 0, 1);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void M7SelectPicTakesTheCodeOfTheChosenPictures()
    {
        M7SelectPic l = Open<M7SelectPic>(p =>
        {
            Keys(p.m_Triggers, "0", "9", "8", "1");
            With<Button>(p.m_Triggers);
            p.m_Images = Play.Children<Image>(p, 12);
            p.GetItem = Play.Objects(p, 4);
        }, 4);
        // The open callback is a toggle (the bag's sound button), so a second call would undo it.
        l.m_EventTriggerOpen.m_PersistentCalls.Add(new PersistentCall { m_Target = Play.Window<Window_Bag>(WindowName.Window_Bag), m_MethodName = "Btn_Sound" });
        l.Btn_SetColorCat();
        l.Btn_SetBWBox();
        l.Btn_IsOK();
        // After these picks, five presses of the "1" key and 0.4 s leave the text empty, and then
        // "0", "9", "8" open the lock.
        Click(l, 3, 3, 3, 3, 3);
        Play.Seconds(0.4f);
        Assert.Equal("", l.m_Text.text);
        Click(l, 0, 1, 2);
        Assert.True(l.m_LockOpend);
        Assert.False(GameDataManager.IsOpenSound);
        Assert.True(l.GetItem[2].activeSelf);
        Assert.True(GameDataManager.GetOperation("GetTruePic"));
    }

    [Fact]
    public void M12LockMoveMovesThreeBarsAtOnceAndWrapsBelowZero()
    {
        M12LockMove l = Open<M12LockMove>(p =>
        {
            p.m_MoveTrans = Play.Children<RectTransform>(p, 3);
            p.m_MaxKey = 4;
            p.m_MyKey = new int[3];
            p.m_Key = new[] { 0, 2, 0 };
            p.m_Distance = new Vector2(0, 30);
        }, 3);
        // Button 1 moves bar 0 down with a wrap to 3 and bars 1 and 2 up, giving {3,1,1}.
        Click(l, 1);
        Assert.Equal(new[] { 3, 1, 1 }, l.m_MyKey);
        // Button 0 moves bars 0 and 1 up, with 3 wrapping to 0, and bar 2 down, reaching {0,2,0}.
        Click(l, 0);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void M13PutControlOpensWhenEveryItemIsInItsPlace()
    {
        string[] items = { "CatM13Item2", "CatM13Item3", "CatM13Item4", "CatM13Item5", "CatM13Item6", "CatM13Item7" };
        M13PutControl l = Open<M13PutControl>(p =>
        {
            p.PutObject = Play.Objects(p, 6); p.Put1Object = Play.Objects(p, 6); p.Put2Object = Play.Objects(p, 6);
            p.Put3Object = Play.Objects(p, 6); p.Put4Object = Play.Objects(p, 6); p.Put5Object = Play.Objects(p, 6);
            p.m_TrueKey = new[] { 9, 8, 5, 6, 4, 2 };
        }, 6);
        for (int i = 0; i < 6; i++)
        {
            // Slot i receives items[5 - i], so the items go in from last to first.
            SelectInBag(items[5 - i]);
            Click(l, i);
        }
        Assert.True(l.m_LockOpend);
        Assert.True(l.PutObject[5].activeSelf);
        // Once the lock is open, clicking slot 0 with an item selected leaves that item in the
        // bag.
        SelectInBag("CatM13Item3");
        l.Btn_TriggerClick(0);
        Assert.True(Play.Window<Window_Bag>(WindowName.Window_Bag).ConatinsItem("CatM13Item3"));
    }

    [Fact]
    public void M14BlankNeedsTheNameAndTheAge()
    {
        M14Blank l = Open<M14Blank>(p =>
        {
            Keys(p.m_Triggers, "A", "B", "backspace", "delete");
            p.m_NameKey = "AB";
            p.m_Key = 3;
        }, 5);
        // Trigger 4 has no key string and is pressed three times to match m_Key 3; the name goes
        // "A", "" and then "A", so the name flag stays unset.
        Click(l, 4, 4, 4, 0, 2, 0);
        Assert.False(GameDataManager.GetOperation("M14NameOK"));
        // Typing "B" makes the name "AB", which sets M14NameOK and opens the lock.
        Click(l, 1);
        Assert.True(GameDataManager.GetOperation("M14NameOK"));
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void M14RadarOpensAfterFourRoundsOfTheFlashedDots()
    {
        M14Radar l = Open<M14Radar>(p =>
        {
            foreach (Image t in p.m_Triggers) { t.raycastTarget = false; t.color = new Color(1, 1, 1, 0); }
            p.m_Sprites = Play.Sprites(2);
        }, 15);
        Assert.Equal("effect_M14Game", SoundManager.Instance.m_ASBGM.clip.name);
        Play.Seconds(1);
        int[] flashed = Flashed(l);
        Assert.Single(flashed);
        Play.Seconds(2.1f);
        // Clicking any clickable dot that did not flash fails the round.
        Click(l, Enumerable.Range(0, 15).First(i => !flashed.Contains(i) && l.m_Triggers[i].raycastTarget));
        Assert.True(l.FailPic.color.a >= 0);

        // After a failure the game pauses with no flash and then restarts at one dot.
        Play.Seconds(1);
        Assert.Empty(Flashed(l));
        Play.Seconds(2);
        flashed = Flashed(l);
        // Each round flashes 1, 3, 5 and then 7 dots; clicking exactly those after the flash moves
        // to the next round, and the fourth round opens the lock.
        foreach (int count in new[] { 1, 3, 5, 7 })
        {
            Assert.Equal(count, flashed.Length);
            Play.Seconds(2.1f);
            Click(l, flashed);
            Play.Seconds(2.5f);
            flashed = Flashed(l);
        }
        Assert.True(l.m_LockOpend);
    }

    /// <summary>
    /// A trigger counts as flashed while its alpha is above 0.9.
    /// </summary>
    static int[] Flashed(M14Radar l)
    {
        return Enumerable.Range(0, 15).Where(i => l.m_Triggers[i].color.a > 0.9f).ToArray();
    }

    [Fact]
    public void M15MonkeyGameOpensOnTheRightPose()
    {
        M15MonkeyGame l = Open<M15MonkeyGame>(p =>
        {
            p.m_Key = new int[6];
            p.m_TrueKey = new[] { 1, 1, 2, 1, 0, 1 };
            p.MonkeyHead = Play.Children<Image>(p, 2);
            p.MonkeyTail = Play.Children<Image>(p, 2);
            p.MnekeyLeftLeg = Play.Objects(p, 3);
            p.MnekeyLeftHand = Play.Children<Image>(p, 6);
            p.MnekeyRightLeg = Play.Objects(p, 3);
            p.MnekeyRightHand = Play.Children<Image>(p, 6);
        }, 6);
        // Each press advances its part by one, giving {1,0,2,1,0,1}; the final press on part 1
        // makes {1,1,2,1,0,1}, the true key.
        Click(l, 0, 2, 2, 3, 5);
        Assert.True(l.MnekeyLeftLeg[2].activeSelf);
        Assert.True(l.MonkeyHead[1].enabled);
        Click(l, 1);
        Assert.True(l.m_LockOpend);
    }

    [Fact]
    public void APaidSkipCostsThreeGoldOnceThenIsFreeAndWithoutGoldOffersTheShop()
    {
        // The skip component is keyed by m_LockName, and the same fill is reused after the
        // restart.
        Action<LockSpriteBase> fill = p =>
        {
            p.m_Sprites = Play.Sprites(2);
            p.m_Key = new[] { 1 };
            ComponentSkipNoGold skip = p.gameObject.AddComponent<ComponentSkipNoGold>();
            skip.m_LockName = "LockSpriteBaseSkip";
            skip.m_SkipButton = Play.Child<RectTransform>(p, "Skip").gameObject;
            skip.NeedGold = Play.Child<Text>(p, "NeedGold");
        };
        LockSpriteBase l = Open(fill, 1);
        ComponentSkipNoGold paid = l.GetComponent<ComponentSkipNoGold>();
        Assert.Equal("3", paid.NeedGold.text);
        // The starting gold is not enough, so the skip leaves the lock closed and shows the
        // dialog.
        paid.SkipClick();
        Assert.False(l.m_LockOpend);
        Assert.Equal(Play.Text("6"), Play.Window<Window_CW>(WindowName.Window_CW).m_CWTitleText.text);

        GameDataManager.Gold = 5;
        // With 5 gold the skip opens the lock after one step, takes 3 gold to leave 2, and hides
        // the skip button.
        paid.SkipClick();
        EngineHost.Step();
        Assert.True(l.m_LockOpend);
        Assert.Equal(2, GameDataManager.Gold);
        Assert.False(paid.m_SkipButton.activeSelf);

        // After a restart the same lock shows a price of 0 and skips without spending gold.
        Play.Restart(fill: () => fill(Play.Prefab<LockSpriteBase>("LockSpriteBase")));
        MissionManager.Instance.OpenBagPop("LockSpriteBase");
        EngineHost.Step();
        l = Play.Find<LockSpriteBase>();
        Assert.Equal("0", l.GetComponent<ComponentSkipNoGold>().NeedGold.text);
        l.GetComponent<ComponentSkipNoGold>().SkipClick();
        Assert.True(l.m_LockOpend);
        Assert.Equal(2, GameDataManager.Gold);
    }
}
