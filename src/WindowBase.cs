/*
 * Base for UI windows: Init stores the name once, Open activates the object and draws it above its
 * siblings, and Close deactivates it; subclasses override these and call the base versions.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class WindowBase : MonoBehaviour
{
    public WindowName m_WindowName { get; private set; }
    public Depth m_Depth;


    /// <summary>
    /// 窗口初始化方法，只执行一次
    /// </summary>
    /// <param name="Name"></param>
    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }


    /// <summary>
    /// 窗口打开方法
    /// </summary>
    public virtual void Open()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
        // The last sibling renders on top of the other children of the same parent.
        transform.SetAsLastSibling();//最优先级
    }


    /// <summary>
    /// 窗口关闭方法
    /// </summary>
    public virtual void Close()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 关闭本窗口的点击方法
    /// </summary>
    public void Btn_CloseWindow()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Virtual call, so a subclass's Close logic also runs.
        Close();
    }
}
