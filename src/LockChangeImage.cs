/*
 * Sprite-swap lock. key[i] picks the sprite shown in slot i. The first click on a slot selects it
 * and greys it, and a click on a second slot swaps the two key values. After every click all
 * sprites are redrawn, and LockOpen runs once key matches TrueKey.
 */
using UnityEngine;
using UnityEngine.UI;
//点击两张图片交换位置

public class LockChangeImage : LockBase
{
    private int MidKey;
    public int[] key;
    public int[] TrueKey;
    public Sprite[] m_Sprites;
    public Image[] m_Images;

    private int m_NowSelect = -1;
    void Start()
    {
        base.Init();
        // The loop bound is m_Triggers.Length, so m_Images and key need at least that many
        // entries.
        for (int i=0;i<m_Triggers.Length;i++)
        {
            m_Images[i].sprite = m_Sprites[key[i]];
        }
    }
    public override void Btn_TriggerClick(int index)
    {
        if (m_NowSelect==-1)
        {
            m_NowSelect = index;
            m_Images[index].color = Color.grey;
        }else if (index==m_NowSelect)
        {
            m_NowSelect = -1;
            m_Images[index].color = Color.white;
        }
        else
        {
            // MidKey is a temporary for the swap: with key {2,0,1}, selecting 0 and then clicking
            // 2 gives {1,0,2}.
            MidKey = key[index];
            key[index] = key[m_NowSelect];
            key[m_NowSelect] = MidKey;
            m_Images[m_NowSelect].color = Color.white;
            m_Images[index].color = Color.white;
            m_NowSelect = -1;
        }

        for (int i = 0; i < m_Images.Length; i++)
        {
            m_Images[i].sprite = m_Sprites[key[i]];
        }
        // The match test runs on every click, including plain select and deselect clicks, and
        // compares only the first TrueKey.Length entries.
        for (int i = 0; i < TrueKey.Length; i++)
        {
            if (key[i]!=TrueKey[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
