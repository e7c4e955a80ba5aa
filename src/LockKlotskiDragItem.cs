/*
 * Attaches to one sliding piece. m_PosX and m_PosY are its lowest-indexed cell on the lock's
 * board, and m_SizeX and m_SizeY its size in cells. Each drag event is forwarded to the owning
 * lock, which Init must set before any drag.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockKlotskiDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int m_PosX;
    public int m_PosY;
    public int m_SizeX;
    public int m_SizeY;
    public int m_MoveType;      //0横1纵
    LockKlotskiBase m_Lock;
    public void Init(LockKlotskiBase Lock)
    {
        m_Lock = Lock;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_Lock.DragBegin(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_Lock.DragMove(this,eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_Lock.DragEnd(this);
    }


}
