/*
 * Builds three operation parts inside the Mission1 prefab before the game instantiates it, then
 * taps each live copy found in the scene. The test checks the top text, saved operation flags, bag
 * contents and tween results. The steps must run in this order because the item the get operation
 * gives is the one the click operation needs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class OperationTests
{
    [Fact]
    public void OperationsCheckTheNeededItemThenGiveTakeAndRunTheirCallback()
    {
        // Edits here land on the prefab asset, and the game makes its own instance afterwards, so
        // each part found later carries these settings.
        Play.Start(fill: () =>
        {
            Mission1 mission = Play.Prefab<Mission1>("Mission1");
            OperationGet get = Play.Part<OperationGet>(mission);
            get.m_OperationName = "GetFish";
            get.m_NeedSelectItemName = "CatM6Item1";
            get.m_FailedTopTextId = "142";
            get.m_GetItemNames = new[] { "CatM6Item2" };
            get.m_DeleteItemNames = new[] { "CatM6Item1" };
            get.m_ActiveTrue = Play.Objects(get, 1);
            // This object starts inactive so the later check proves that the successful get
            // switched it on.
            get.m_ActiveTrue[0].SetActive(false);
            OperationClick click = Play.Part<OperationClick>(mission);
            click.m_NeedSelectItemName = "CatM6Item2";
            click.m_CantDoTopText = "141";
            click.m_HideImages = Play.Children<Image>(click, 1);
            OperationAnimaion anim = Play.Part<OperationAnimaion>(mission);
            anim.m_OperationName = "Moved";
            // Each Child call makes a new object, so the two moves act on different transforms.
            // The second move lasts 0.5 s and hides its own object through its callback.
            anim.m_AnimInfos = new[] { new AnimationInfo { m_AnimType = AnimType.Move, m_Trans = Play.Child<RectTransform>(anim), m_Value = new Vector3(100, 0, 0) },
                new AnimationInfo { m_AnimType = AnimType.Move, m_Trans = Play.Child<RectTransform>(anim), m_Time = 0.5f, m_CallBack = new EventTrigger() } };
            anim.m_AnimInfos[1].m_CallBack.m_PersistentCalls.Add(new PersistentCall { m_Target = anim.m_AnimInfos[1].m_Trans.gameObject, m_MethodName = "SetActive", m_Argument = "false" });
            anim.m_GetItemNames = new[] { "CatM6Item3" };
            // The completion trigger hides the first moved object once the whole tween has ended.
            anim.m_EventTriggerCompleteTween.m_PersistentCalls.Add(new PersistentCall { m_Target = anim.m_AnimInfos[0].m_Trans.gameObject, m_MethodName = "SetActive", m_Argument = "false" });
        });
        Window_Bag bag = Play.Window<Window_Bag>(WindowName.Window_Bag);
        OperationGet get = Play.Find<OperationGet>();
        get.OnPointerClick(null);
        Assert.Equal(Play.Text("142"), UIRoot.Instance.m_TopText.text);
        Assert.False(GameDataManager.GetOperation("GetFish"));
        // Selecting the needed item in the bag is what lets the second tap succeed.
        bag.GetItem(GameDataManager.GetItemInfo("CatM6Item1"), false).Btn_ItemClick();
        get.OnPointerClick(null);
        Assert.True(GameDataManager.GetOperation("GetFish"));
        Assert.True(get.m_ActiveTrue[0].activeSelf);
        Assert.False(bag.ConatinsItem("CatM6Item1"));
        Assert.Null(bag.m_SelectedItem);

        OperationClick click = Play.Find<OperationClick>();
        click.OnPointerClick(null);
        Assert.Equal(Play.Text("141"), UIRoot.Instance.m_TopText.text);
        // One second is 30 frames, and the given item is expected in the bag only after this wait.
        Play.Seconds(1);
        Assert.True(bag.ConatinsItem("CatM6Item2"));
        FindItem("CatM6Item2").Btn_ItemClick();
        click.OnPointerClick(null);
        Play.Seconds(0.6f);
        Assert.Equal(0f, click.m_HideImages[0].color.a, 2);

        OperationAnimaion anim = Play.Find<OperationAnimaion>();
        // The double tap is checked by the count at the end: only one CatM6Item3 may exist, so the
        // second tap must give nothing more.
        anim.OnPointerClick(null);
        anim.OnPointerClick(null);
        Assert.True(GameDataManager.GetOperation("Moved"));
        // 18 frames outlast the second move's 0.5 s. After another 15 frames (1.1 s in all), the
        // first move is expected at x 100 and hidden.
        Play.Seconds(0.6f);
        Assert.False(anim.m_AnimInfos[1].m_Trans.gameObject.activeSelf);
        Play.Seconds(0.5f);
        Assert.Equal(100f, anim.m_AnimInfos[0].m_Trans.anchoredPosition.x, 1);
        Assert.False(anim.m_AnimInfos[0].m_Trans.gameObject.activeSelf);
        Assert.Equal(1, EngineHost.AllObjects().Count(go => go.GetComponent<BagItem>()?.m_Info?.m_ItemName == "CatM6Item3"));
    }

    /// <summary>
    /// Scans every scene object and returns the first BagItem whose info carries that item name, or
    /// null if none does; items without info are skipped.
    /// </summary>
    static BagItem FindItem(string name)
    {
        foreach (GameObject go in EngineHost.AllObjects())
        {
            BagItem item = go.GetComponent<BagItem>();
            if (item != null && item.m_Info != null && item.m_Info.m_ItemName == name) return item;
        }
        return null;
    }
}
