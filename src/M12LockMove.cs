/*
 * Moves each piece to its recorded start position plus its key value times m_Distance. Start
 * records the start positions, snaps each piece to its initial key and calls Init. Each click
 * shifts keys 0 to 2 by one with wrap-around, tweens the pieces, and calls LockOpen when every key
 * equals m_Key.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class M12LockMove : LockBase
{
    public RectTransform[] m_MoveTrans;
    private Vector2[] m_RegionPos;
    public int m_MaxKey;
    public int[] m_Key;
    public int[] m_MyKey;
    public Vector2 m_Distance;



    void Start ()
    {
        m_RegionPos = new Vector2[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++) {
            m_RegionPos [i] = m_MoveTrans [i].anchoredPosition;
        }
        for (int i = 0; i < m_Triggers.Length; i++) {
            Vector2 move = m_MyKey[i] * m_Distance;
            m_MoveTrans [i].DOAnchorPos(m_RegionPos [i]+ move, 0.01f);
        }
        Init ();
    }

    public override void Btn_TriggerClick (int index)
    {
        // Each button changes all three keys: 0 adds 1, 1, -1; 1 adds -1, 1, 1; 2 adds 1, -1, 1.
        // With m_MaxKey 4, 3 + 1 wraps to 0 through %, while 0 - 1 stays -1 because C# % keeps the
        // sign.
        if (index == 0) {
            m_MyKey [index] = (++m_MyKey [index]) % m_MaxKey;
            m_MyKey [index + 1] = (++m_MyKey [index + 1]) % m_MaxKey;
            m_MyKey [index + 2] = (--m_MyKey [index + 2]) % m_MaxKey ;
        } else if (index == 1) {
            m_MyKey [index - 1] = (--m_MyKey [index - 1]) % m_MaxKey;
            m_MyKey [index] = (++m_MyKey [index]) % m_MaxKey;
            m_MyKey [index + 1] = (++m_MyKey [index + 1]) % m_MaxKey;
        } else if (index == 2) {
            m_MyKey [index - 2] = (++m_MyKey [index - 2]) % m_MaxKey;
            m_MyKey [index - 1] = (--m_MyKey [index - 1]) % m_MaxKey;
            m_MyKey [index] = (++m_MyKey [index]) % m_MaxKey;
        }
        // Turns that -1 into 3, which matches a wrap from 0 when m_MaxKey is 4.
        for (int i = 0; i < m_MyKey.Length; i++) {
            if (m_MyKey[i] == -1) {
                m_MyKey [i] = 3;
            }
        }
        for (int i=0; i<m_Triggers.Length; i++) {
            Vector2 move = m_MyKey[i] * m_Distance;
            m_MoveTrans [i].DOAnchorPos(m_RegionPos [i]+ move, 0.1f);
        }

        for (int i = 0; i < m_MyKey.Length; i++) {
            if (m_MyKey [i]!=m_Key[i]) {
                return;
            }
        }

        LockOpen ();

    }
}
