using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Drags a UI element inside its parent, clamped to m_Min and m_Max, with a bobbing idle tween when
/// not dragged.
/// </summary>
public class DragEagle : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{

    [HideInInspector]
    // 识别的相机
    protected Camera m_camera;
    // 拖曳UI的Trasform
    public RectTransform m_trans { get; protected set; }
    // 拖曳UI的canvas
    public RectTransform m_parent { get; protected set; }

    // 拖曳到的位置
    protected Vector2 m_NowPos;
    // 点击时的距离
    protected Vector2 m_Offset;

    //用于初始化
    public bool m_Init;
    // 唯一左右边界,用于控制无法拖曳
    public Vector2 m_Max = new Vector2(9999, 9999);
    // 唯一左右边界,用于控制无法拖曳
    public Vector2 m_Min = new Vector2(-9999, -9999);
    public Image[] CatImages;
    public Image[] finger;

    private void Awake()
    {
        // Init may have been called earlier by other code; this avoids a second idle tween.
        if (m_Init)
            return;
        Init();
    }

    //初始化
    public virtual void Init()
    {
        m_trans = transform as RectTransform;
        m_parent = m_trans.parent.transform as RectTransform;
        m_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        m_Init = true;

        // Moves 10 units down over 1 second and back, looping forever; an earlier idle tween is
        // killed first, so a second Init does not leave two fighting over the position.
        m_trans.DOKill();
        m_trans.DOLocalMove(new Vector3(m_trans.anchoredPosition.x, m_trans.anchoredPosition.y - 10), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// 拖曳开始
    /// </summary>
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        Vector2 startPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out startPos);
        // Keeps the grab offset so the element does not snap its pivot to the pointer.
        m_Offset = m_trans.anchoredPosition - startPos;

        CatImages[0].enabled = false;
        CatImages[1].enabled = false;
        CatImages[2].enabled = true;
        CatImages[3].enabled = true;

        // Pauses the idle tween so it does not fight the drag position.
        m_trans.DOPause();
    }

    /// <summary>
    /// 拖曳中
    /// </summary>
    public virtual void OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        m_NowPos += m_Offset;
        // With the defaults of ±9999, the position is effectively unclamped.
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        m_trans.anchoredPosition = m_NowPos;
        // 開始拖曳時取消手指
        for (int i = 0; i < finger.Length; i++) {
            finger[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    ///拖曳结束
    /// </summary>
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        CatImages[0].enabled = true;
        CatImages[1].enabled = true;
        CatImages[2].enabled = false;
        CatImages[3].enabled = false;

        // Kills the paused bob and starts a new one from the drop point.
        m_trans.DOKill();
        m_trans.DOLocalMove(new Vector3(m_trans.anchoredPosition.x, m_trans.anchoredPosition.y - 10), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

}
