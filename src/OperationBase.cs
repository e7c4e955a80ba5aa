/*
 * Holds the inspector data shared by clickable operations: a prerequisite operation, the operation
 * to record, the bag item that must be selected, the items to give and take, and the images and
 * objects to change. Subclasses decide when to act and then call CompleteTween, which applies
 * every list and fires m_EventTriggerComplete. Complete reaches the same end state through
 * Visiable and InVisiable instead of Show and Hide, and fires no trigger. FlipTween undoes the
 * image and raycast changes. Each array must be non-null; an empty array simply does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OperationBase : MonoBehaviour
{
    [Header("条件")]
    public string m_Condition;
    [Tooltip("参数名称")]
    public string m_OperationName;
    /// <summary>
    /// Names the bag item that must be selected; the subclasses treat an empty string as no
    /// requirement.
    /// </summary>
    public string m_NeedSelectItemName;
    public string m_FailedTopTextId;
    /// <summary>
    /// OperationBase itself never reads these two item arrays; the subclasses pass them to the bag.
    /// </summary>
    public string[] m_GetItemNames;
    public string[] m_DeleteItemNames;
    public Image[] m_RayCastFalseImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_HideImages;
    public Image[] m_ShowImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;
    public GameObject[] m_ActiveTrue;
    public GameObject[] m_ActiveFalse;

    [Tooltip("已经完成的回调")]
    public EventTrigger m_EventTriggerComplete;

    public virtual void Init()
    {

    }
    public virtual void CompleteTween()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Hide();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            // The object is activated first, so the image can appear even if it started inactive.
            m_ShowImages[i].gameObject.SetActive(true);
            m_ShowImages[i].Show();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_ActiveTrue.Length; i++)
        {
            m_ActiveTrue[i].SetActive(true);
        }
        for (int i = 0; i < m_ActiveFalse.Length; i++)
        {
            m_ActiveFalse[i].SetActive(false);
        }
        if (m_EventTriggerComplete != null)
        {
            m_EventTriggerComplete.Invoke();
        }
    }
    public virtual void Complete()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].InVisiable();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].gameObject.SetActive(true);
            m_ShowImages[i].Visiable();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_ActiveTrue.Length; i++)
        {
            m_ActiveTrue[i].SetActive(true);
        }
        for (int i = 0; i < m_ActiveFalse.Length; i++)
        {
            m_ActiveFalse[i].SetActive(false);
        }
    }
    /// <summary>
    /// 动画逆播执行那些 正播的反向操作.是正播Complete的反向
    /// </summary>
    public virtual void FlipTween()
    {
        // FlipTween restores images and raycast targets only. m_ActiveTrue, m_ActiveFalse and the
        // trigger are left untouched, so objects switched by CompleteTween stay switched after a
        // rewind.
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Show();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].Hide();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = true;
        }
    }
}
/// <summary>
/// Wraps an operation array so that several arrays can sit inside another serialized array, since
/// Unity cannot serialize arrays of arrays directly.
/// </summary>
[System.Serializable]
public class ChapterOperationDatas
{
    public OperationBase[] m_ChapterOperationDatas;
}

[System.Serializable]
public class TransformRotate
{
    public Image m_RotateImages;
    public Vector3 m_Rotate;
}
