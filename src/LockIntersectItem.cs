/*
 * Forwards Unity's drag begin, drag and end events on this UI element to the LockLaserIntersect
 * passed to Init, along with itself and the pointer delta; Init must run before the first drag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class LockIntersectItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    LockLaserIntersect m_Lock;
    public Vector2 m_TargetPos;
    /// <summary>
    /// Per-axis bounds, in anchored units, that DragMove clamps this element's position to.
    /// </summary>
    public Vector2 m_MinPos = new Vector2 (-240, -200);
    public Vector2 m_MaxPos = new Vector2 (240, 200);

    public void Init (LockLaserIntersect Lock)
    {
        m_Lock = Lock;
    }

    public void OnBeginDrag (PointerEventData eventData)
    {
        m_Lock.DragBegin (this);
    }

    public void OnDrag (PointerEventData eventData)
    {
        m_Lock.DragMove (this, eventData.delta);
    }

    public void OnEndDrag (PointerEventData eventData)
    {
        m_Lock.DragEnd (this);
    }



}
