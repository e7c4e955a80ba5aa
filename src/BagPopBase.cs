using UnityEngine;

/// <summary>
/// A pop opened from a bag item; Init's first parameter is the item's name.
/// </summary>
public class BagPopBase : PopBase
{
    public string m_BagItemName { get; protected set; }

    public override void Init(params string[] Paramters)
    {
        base.Init(Paramters);
        if (Paramters.Length > 0)
        {
            m_BagItemName = Paramters[0];
        }
    }

    /// <summary>
    /// Also lets the bag drop the item's selection; a pop that sits in the scene has no item.
    /// </summary>
    public override void Close()
    {
        base.Close();
        Window_Bag l_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (l_Bag != null && m_BagItemName != null)
        {
            l_Bag.CloseBagPop(m_BagItemName);
        }
    }
}
