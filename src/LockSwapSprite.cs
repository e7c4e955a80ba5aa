/*
 * Tiles are rearranged by selecting one and then another, which swaps their sprite indexes. After
 * each swap the arrangement is written as a string and compared with every accepted string in
 * m_Key.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockSwapSprite : LockBase
{
    public Sprite[] m_Sprites;
    public string[] m_Key;
    public int[] m_MyKey;
    int m_SlectIndex = -1;
    public bool m_LimitNear = true;

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        if (m_MyKey == null || m_MyKey.Length <= 0) { m_MyKey = new int[m_Key.Length]; }
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].sprite = m_Sprites[m_MyKey[i]];
        }
    }

    public override void Btn_TriggerClick(int index)
    {
        if (m_SlectIndex == -1)
        {
            m_SlectIndex = index;
            m_Triggers[index].color = Color.grey;
        }
        else
        {
            // With m_LimitNear on, only tiles whose indexes differ by at most one can swap; a
            // farther click moves the selection to the new tile instead. Clicking the selected
            // tile again swaps it with itself and clears the selection.
            if (m_LimitNear && Mathf.Abs(m_SlectIndex - index) > 1)
            {
                m_Triggers[m_SlectIndex].color = Color.white;
                m_Triggers[index].color = Color.grey;
                m_SlectIndex = index;
                return;
            }
            int reIndex = m_MyKey[m_SlectIndex];
            m_MyKey[m_SlectIndex] = m_MyKey[index];
            m_MyKey[index] = reIndex;

            m_Triggers[m_SlectIndex].sprite = m_Sprites[m_MyKey[m_SlectIndex]];
            m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];

            m_Triggers[m_SlectIndex].color = Color.white;
            m_SlectIndex = -1;

            //检测;
            string str = string.Empty;
            // Indexes are joined with no separator, so m_MyKey {2,0,1} gives "201". A match with
            // any entry opens the lock.
            for (int i = 0; i < m_MyKey.Length; i++)
            {
                str += m_MyKey[i];
            }
            for (int i = 0; i < m_Key.Length; i++)
            {
                if (str.Equals(m_Key[i]))
                {
                    LockOpen();
                    break;
                }
            }
        }
    }
}
