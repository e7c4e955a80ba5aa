using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Opens a mission from the start menu, as the player does, and reads its result.</summary>
static class Missions
{
    public static T Open<T>(Action<T> fill = null) where T : MissionBase
    {
        int index = int.Parse(typeof(T).Name.Substring(7)) - 1;
        Play.Start(mission: index, fill: () => fill?.Invoke(Play.Prefab<T>(typeof(T).Name)));
        Play.Window<Window_Start>(WindowName.Window_Start).Btn_MissionClick(index);
        EngineHost.Step();
        return (T)MissionManager.Instance.m_MissionNow;
    }

    public static BagItem Select(string item)
    {
        BagItem bagItem = Play.Window<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo(item), false);
        bagItem.Btn_ItemClick();
        return bagItem;
    }

    /// <summary>The success screen shows and the saved progress reaches the mission.</summary>
    public static void Succeeded(int mission)
    {
        Window_Result result = Play.Window<Window_Result>(WindowName.Window_Result);
        Assert.True(result != null && result.gameObject.activeSelf);
        Assert.True(result.m_ResultGos[0].activeSelf);
        Assert.Equal(mission, GameDataManager.Mission);
    }

    /// <summary>The fail scene shows, its record is saved, and the records view unlocks its button.</summary>
    public static void Failed(int scene, string record)
    {
        Window_Result result = Play.Window<Window_Result>(WindowName.Window_Result);
        Assert.True(result != null && result.gameObject.activeSelf);
        Assert.True(result.m_FailAnim[scene].activeSelf);
        Assert.True(GameDataManager.GetSetttingData(record, false));
        result.Btn_Other();
        Assert.False(Play.Window<Window_Start>(WindowName.Window_Start).m_AchLock[scene].gameObject.activeSelf);
    }

    /// <summary>An operation the player taps without the item it needs.</summary>
    public static void TapWithoutItem(Component mission, string operation)
    {
        OperationItem op = Play.Part<OperationItem>(mission);
        op.m_OperationName = operation;
        op.m_NeedSelectItemName = "CatM9Item6";
        op.OnPointerClick(null);
    }
}
