/*
 * Plays a DOTween sequence built from inspector entries when the object is clicked, then applies
 * the OperationBase completion effects. Start combines the AnimationInfo entries (move, punch
 * rotation, rotation, jump or fade) into one paused sequence. A click that passes the item check
 * plays the sequence forward, records the operation and clears the bag selection. When the
 * sequence ends, CompleteTween fades canvas groups, updates the bag and fires both triggers;
 * rewinding it runs FlipTween instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



/// <summary>
/// Holds one tween entry edited in the inspector. m_Value is a target position, a rotation or a
/// punch strength depending on m_AnimType; for Fade, only its z is read, as the target alpha.
/// </summary>
[System.Serializable]
public class AnimationInfo
{
    public AnimType m_AnimType;
    public Image m_Image;
    public RectTransform m_Trans;
    public Vector3 m_Value;
    public float m_Delay;
    public float m_Time = 1;
    public int m_Vibrato = 10;
    public int m_Randomness = 90;
    public EventTrigger m_CallBack;
}

public class OperationAnimaion : OperationBase, IPointerClickHandler
{
    public AnimationInfo[] m_AnimInfos;
    public bool m_CanRewind = false;

    [Tooltip("执行动画之前把图片改为显示状态")]
    public Image m_BeforeAinmationShow;

    [Tooltip("动画完成后回调")]
    public EventTrigger m_EventTriggerCompleteTween;

    protected Sequence m_Tweener;

    public CanvasGroup[] m_CanvasGroupShow;
    public CanvasGroup[] m_CanvasGroupHide;

    // Use this for initialization
    void Start()
    {
        GenerateSequence();
    }

    public override void Init()
    {
        base.Init();
    }
    public virtual void GenerateSequence()
    {
        // The sequence is built paused and never auto-killed, so it survives completion and can be
        // replayed or rewound. Start must call this before the first click, or m_Tweener is null.
        m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();

        for (int i = 0; i < m_AnimInfos.Length; i++)
        {
            // Each callback belongs to its own entry, whichever tween finishes first.
            AnimationInfo info = m_AnimInfos[i];
            switch (m_AnimInfos[i].m_AnimType)
            {
                case AnimType.Move:
                    // Insert places each tween at m_Delay seconds from the sequence start, so
                    // entries overlap instead of running one after another; a Move with delay 0.5
                    // and time 1 runs from 0.5 to 1.5 seconds.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOAnchorPos(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time).OnComplete(() =>
                    {
                        if (info.m_CallBack != null)
                        {
                            info.m_CallBack.Invoke();
                        }
                        Debug.Log("Tweener Move OnComplete");
                    }));
                    break;
                case AnimType.PunchRotate:
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOPunchRotation(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time, m_AnimInfos[i].m_Vibrato).OnComplete(() =>
                    {
                        if (info.m_CallBack != null)
                        {
                            info.m_CallBack.Invoke();
                        }
                        Debug.Log("Tweener PunchRotate OnComplete");
                    }));
                    break;
                case AnimType.Rotate:
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DORotate(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time).OnComplete(() =>
                    {
                        if (info.m_CallBack != null)
                        {
                            info.m_CallBack.Invoke();
                        }
                        Debug.Log("Tweener Rotate OnComplete");
                    }));
                    break;
                case AnimType.Jump:
                    // Jump lands on m_Value in local space with a fixed jump power of 50 and a
                    // single jump.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOLocalJump(m_AnimInfos[i].m_Value, 50, 1, m_AnimInfos[i].m_Time).OnComplete(() =>
                    {
                        if (info.m_CallBack != null)
                        {
                            info.m_CallBack.Invoke();
                        }
                        Debug.Log("Tweener Jump OnComplete");
                    }));

                    break;
                case AnimType.Fade:
                    // Fade needs m_Image rather than m_Trans.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Image.DOFade(m_AnimInfos[i].m_Value.z, m_AnimInfos[i].m_Time).OnComplete(() =>
                    {
                        if (info.m_CallBack != null)
                        {
                            info.m_CallBack.Invoke();
                        }
                        Debug.Log("Tweener Fade OnComplete");
                    }));
                    break;
            }
        }

        // The sequence's own completion, reached when its longest entry ends, hands control to
        // CompleteTween; reaching the start again while rewinding calls FlipTween.
        m_Tweener.OnComplete(() =>
        {
            CompleteTween();
        });

        m_Tweener.OnRewind(() =>
        {
            FlipTween();
        });
    }
    public override void CompleteTween()
    {
        // base.CompleteTween runs first, so the shared image, raycast and active-state changes and
        // m_EventTriggerComplete come before the canvas fades, the bag update and
        // m_EventTriggerCompleteTween.
        base.CompleteTween();
        for (int i = 0; i < m_CanvasGroupHide.Length; i++)
        {
            // DOComplete ends any fade still running on the group, so the new one-second fade
            // starts from a settled alpha.
            m_CanvasGroupHide[i].DOComplete();
            m_CanvasGroupHide[i].DOFade(0, 1f);
        }
        for (int i = 0; i < m_CanvasGroupShow.Length; i++)
        {
            m_CanvasGroupShow[i].gameObject.SetActive(true);
            m_CanvasGroupShow[i].DOComplete();
            m_CanvasGroupShow[i].DOFade(1, 1f);
        }

        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        for (int i = 0; i < m_GetItemNames.Length; i++)
        {
            bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
        }

        for (int i = 0; i < m_DeleteItemNames.Length; i++)
        {
            bag.DeleteItem(m_DeleteItemNames[i]);
        }
        if (m_EventTriggerCompleteTween != null)
        {
            m_EventTriggerCompleteTween.Invoke();
        }
    }
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // An empty m_NeedSelectItemName means no item is required; otherwise the click is refused
        // with the optional failure text, and nothing plays.
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && !bag.IsSelect(m_NeedSelectItemName))
        {
            if (!string.IsNullOrEmpty(m_FailedTopTextId))
            {
                UIRoot.Instance.ShowTop(m_FailedTopTextId);
            }
            return;
        }

        m_Tweener.PlayForward();
        GameDataManager.SetOperation(m_OperationName);
        bag.UnSelect();
    }
}
