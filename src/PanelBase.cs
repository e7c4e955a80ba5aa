/*
 * Base for mission panels: Btn_Open hands the panel to MissionManager.OpenPanel, Open and Close
 * only toggle its GameObject, and Init is an empty hook for subclasses.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{

    /// <summary>
    /// 是否拥有背景（第一位是否黑色，第二位是否拥有关闭按钮）
    /// </summary>
    public bool[] m_IsDrakOpenClose = new bool[2] { false, false };
    public virtual void Btn_Open()
    {
        MissionManager.Instance.OpenPanel(this);
    }

    /// <summary>
    /// 在某个物体激活之后调用，你可以在这里做初始化的操作
    /// </summary>
    public virtual void Init() { }

    public virtual void Open() {
        gameObject.SetActive(true);
    }

    public virtual void Close() {
        gameObject.SetActive(false);
    }




}
