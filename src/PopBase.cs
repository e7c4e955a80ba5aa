/*
 * Base for popups that initialise once. Start calls Init only if nothing has yet, so an Init
 * override must call the base to set the flag, or Start runs Init again. The buttons route through
 * MissionManager. Open and Close show or hide the popup, and Open also moves it above its siblings
 * so it draws on top.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopBase : MonoBehaviour
{
    bool m_Init;
    public bool m_ShowBG = true;

    void Start()
    {
        if(m_Init) return;
        Init();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init(params string[] Paramters)
    {
        m_Init = true;
    }
    /// <summary>
    /// 打开按钮
    /// </summary>
    public virtual void Btn_Open() {
        MissionManager.Instance.OpenPop(this);
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public virtual void Btn_Close()
    {
        MissionManager.Instance.ClosePop();
    }
    /// <summary>
    /// 实际打开操作
    /// </summary>
    public virtual void Open()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 实际关闭操作
    /// </summary>
    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
