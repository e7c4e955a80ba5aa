/*
 * Slides each image along m_Distance in steps. Each click advances one image's step, wrapping at
 * m_MaxKey, and the lock opens when every step equals m_Key.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拖动锁
/// </summary>
public class M5LockMove : LockBase
{
    public RectTransform[] m_MoveTrans;// 移动的 行星

    /// <summary>
    /// 旋转最大次数
    /// </summary>
    public int m_MaxKey;

    /// <summary>
    /// 钥匙，传入多个,存储正确的钥匙
    /// </summary>
    public int[] m_Key;

    public Vector2 m_Distance;// 移动范围
    private Vector2[] m_RegionPos;
    public int[] m_MyKey;

    void Start()
    {
        // Caches the start positions, then offsets each image by its initial step. m_MoveTrans and
        // m_MyKey need at least m_Triggers.Length entries.
        m_RegionPos = new Vector2[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_RegionPos[i] = m_MoveTrans[i].anchoredPosition;
        }

        for (int i = 0; i < m_Triggers.Length; i++)
        {
            Vector2 tempDistance = m_MyKey[i] * m_Distance;
            m_MoveTrans[i].DOAnchorPos(m_RegionPos[i] + tempDistance, 0.1f);
        }
        base.Init(new string[0]);
    }



    /// <summary>
    /// 触发器的点击：用于触发解锁
    /// </summary>
    /// <param name="index"></param>
    public override void Btn_TriggerClick(int index)
    {
        // With m_MaxKey 3, step 2 wraps to 0 and the image returns to its start; m_MaxKey must be
        // positive.
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        Vector2 tempDistance = m_MyKey[index] * m_Distance;

        m_MoveTrans[index].DOAnchorPos(m_RegionPos[index] + tempDistance, 0.1f);


        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {

                // 旋转的钥匙依然不对
                return;
            }
        }

        // 开锁流程
        LockOpen();
    }
}
