/*
 * Each click steps one part's counter, wrapping at m_MaxKey, and tweens that part to its starting
 * position plus counter times m_Distance. With m_MaxKey 3 the offsets cycle 1, 2, then back to 0
 * times m_Distance. The lock opens when every counter equals m_Key.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class LockMoveBase : LockBase
{
    public RectTransform[] m_MoveTrans;
    public int m_MaxKey;
    public int[] m_Key;
    public Vector2 m_Distance;
    Vector2[] m_RegionPos;
    int[] m_MyKey;

    void Start()
    {
        // Start positions are recorded before Init, so offsets are measured from where each part
        // began.
        m_MyKey = new int[m_Key.Length];
        m_RegionPos = new Vector2[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_RegionPos[i] = m_MoveTrans[i].anchoredPosition;
        }
        Init();
    }

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        Vector2 Pos = m_MyKey[index] * m_Distance;
        m_MoveTrans[index].DOAnchorPos(m_RegionPos[index] + Pos, 0.1f);
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i]) return;
        }
        LockOpen();
    }

}
