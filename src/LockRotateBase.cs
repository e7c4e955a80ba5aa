/*
 * Rotating dials: each click turns one trigger by a fixed step and advances its counter modulo
 * m_MaxKey. The lock opens when all counters match m_Key. With m_MaxKey 4 and m_Sign -1, each step
 * is -90 degrees.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockRotateBase : LockBase
{
    protected RectTransform[] m_Trans;
    public int m_MaxKey;
    public int[] m_Key;
    public int[] m_MyKey;
    protected float m_Power;
    public int m_Sign = -1;     //旋转方向

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        // The step is a float, so m_MaxKey steps make a full turn.
        m_Power = 360f / m_MaxKey * m_Sign;
        m_Trans = new RectTransform[m_Triggers.Length];
        // A preset m_MyKey sets each dial's starting count and angle; otherwise all start at zero
        // with no rotation.
        if (m_MyKey == null || m_MyKey.Length <= 0) { m_MyKey = new int[m_Key.Length]; }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Trans[i] = m_Triggers[i].rectTransform;
            m_Trans[i].Rotate(new Vector3(0, 0, m_Power * m_MyKey[i]));
        }
    }

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        // The rotation is added, not set, so wrapping from m_MaxKey-1 back to 0 still turns one
        // step onward to close the circle.
        m_Trans[index].DORotate(new Vector3(0, 0, m_Power), 0.1f, RotateMode.LocalAxisAdd);
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }


}
