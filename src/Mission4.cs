/*
 * Gives the player CatM4BagItem_12 at start and records M4BoxComplete once both LuggageComplete
 * and ToolkitComplete have run, in either order.
 */
using UnityEngine;

public class Mission4 : MissionBase
{
    private bool LuggageOK = false;
    private bool ToolkitOK = false;

    void Start () {
        var bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        bag.GetItem(GameDataManager.GetItemInfo("CatM4BagItem_12"), false);
    }

    // 成功
    public override void Succ() {
        base.Succ();
        Window_Result.Succ();
    }

    public void LuggageComplete()
    {
        LuggageOK = true;
        // Whichever callback runs second sets the operation; later calls set it again.
        if (LuggageOK && ToolkitOK)
        {
            GameDataManager.SetOperation("M4BoxComplete");
        }
    }

    public void ToolkitComplete()
    {
        ToolkitOK = true;
        if (LuggageOK && ToolkitOK)
        {
            GameDataManager.SetOperation("M4BoxComplete");
        }
    }
}
