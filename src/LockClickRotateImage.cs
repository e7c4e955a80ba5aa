/*
 * Rotation lock: m_Key holds a sprite index per cell, and each button from 0 to 8 cycles the
 * values of four fixed cells. Groups share cells, such as cell 5 for buttons 0 and 2, so one
 * rotation disturbs another. After each click all sprites are redrawn and the m_TrueKey prefix is
 * compared. LockOpen runs on a full match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
//点击图片连动旋转
public class LockClickRotateImage : LockBase
{
    public Image[] m_Images;
    public Sprite[] m_Sprites;


    public int[] m_Key;
    public int[] m_TrueKey;
    int MidKey;
    void Start()
    {
        base.Init();
        for (int i= 0;i<m_Images.Length;i++)
        {
            m_Images[i].sprite = m_Sprites[m_Key[i]];
        }
    }
    public override void Btn_TriggerClick(int index)
    {
        // Values move 4 to 0, 5 to 4, 1 to 5 and 0 to 1: if cells 0, 1, 4 and 5 hold A, B, C and
        // D, they become C, A, D and B. Each later branch uses the same pattern on its own four
        // cells.
        if (index==0)
        {
            MidKey = m_Key[0];
            m_Key[0] = m_Key[4];
            m_Key[4] = m_Key[5];
            m_Key[5] = m_Key[1];
            m_Key[1] = MidKey;
        }else if (index==1)
        {
            MidKey = m_Key[2];
            m_Key[2] = m_Key[8];
            m_Key[8] = m_Key[9];
            m_Key[9] = m_Key[3];
            m_Key[3] = MidKey;
        }
        else if (index == 2)
        {
            MidKey = m_Key[5];
            m_Key[5] = m_Key[10];
            m_Key[10] = m_Key[11];
            m_Key[11] = m_Key[6];
            m_Key[6] = MidKey;
        }
        else if (index == 3)
        {
            MidKey = m_Key[7];
            m_Key[7] = m_Key[12];
            m_Key[12] = m_Key[13];
            m_Key[13] = m_Key[8];
            m_Key[8] = MidKey;
        }
        else if (index == 4)
        {
            MidKey = m_Key[11];
            m_Key[11] = m_Key[15];
            m_Key[15] = m_Key[16];
            m_Key[16] = m_Key[12];
            m_Key[12] = MidKey;
        }
        else if (index == 5)
        {
            MidKey = m_Key[14];
            m_Key[14] = m_Key[19];
            m_Key[19] = m_Key[20];
            m_Key[20] = m_Key[15];
            m_Key[15] = MidKey;
        }
        else if (index == 6)
        {
            MidKey = m_Key[16];
            m_Key[16] = m_Key[21];
            m_Key[21] = m_Key[22];
            m_Key[22] = m_Key[17];
            m_Key[17] = MidKey;
        }
        else if (index == 7)
        {
            MidKey = m_Key[18];
            m_Key[18] = m_Key[24];
            m_Key[24] = m_Key[25];
            m_Key[25] = m_Key[19];
            m_Key[19] = MidKey;
        }
        else if (index == 8)
        {
            MidKey = m_Key[22];
            m_Key[22] = m_Key[26];
            m_Key[26] = m_Key[27];
            m_Key[27] = m_Key[23];
            m_Key[23] = MidKey;
        }
        // m_Key must hold at least 28 entries, since button 8 uses index 27. An index outside 0 to
        // 8 changes nothing but still redraws and checks.
        for (int i = 0; i < m_Images.Length; i++)
        {
            m_Images[i].sprite = m_Sprites[m_Key[i]];
        }
        for(int i=0;i<m_TrueKey.Length;i++)
        {
            if (m_Key[i]!=m_TrueKey[i])
            {
                return;
            }
        }
        LockOpen();
    }
}
