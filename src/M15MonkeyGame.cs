/*
 * Drives a monkey-pose puzzle. Six button indices each step one part of the pose stored in m_Key,
 * SetSprite redraws the head, tail, legs and hands from m_Key, and the lock opens when m_Key
 * equals m_TrueKey element by element. The head, tail and both hands have two states, and both
 * legs have three. UseLeg also changes the left leg but redraws without checking the solution.
 */
using UnityEngine;
using UnityEngine.UI;

public class M15MonkeyGame : LockBase
{
    /// <summary>
    /// Slots: 0 head, 1 tail, 2 left leg, 3 left hand, 4 right leg, 5 right hand.
    /// </summary>
    public int[] m_Key;//因為猴頭在轉的時候需要判斷
    /// <summary>
    /// Target pose, compared slot by slot; it needs at least as many entries as m_Key.
    /// </summary>
    public int[] m_TrueKey;
    public Image[] MonkeyHead;
    public Image[] MonkeyTail;
    /// <summary>
    /// Holds one GameObject per left-leg state; only the one at index m_Key[2] is active.
    /// </summary>
    public GameObject[] MnekeyLeftLeg;
    /// <summary>
    /// Six images: entries 0-2 show for state 0 and entries 3-5 for state 1.
    /// </summary>
    public Image[] MnekeyLeftHand;
    public GameObject[] MnekeyRightLeg;
    public Image[] MnekeyRightHand;
    private void Start()
    {
        SetSprite();
    }

    public override void Btn_TriggerClick(int index)
    {
        // Indices 0, 1, 3 and 5 toggle between 0 and 1, while 2 and 4 cycle 0, 1, 2, 0. A stored
        // value outside those ranges is left as is. An index above 5 changes nothing but still
        // redraws and rechecks.
        if (index == 0)
        {
            if(m_Key[0] == 0)
            {
                m_Key[0] = 1;
            }
            else if(m_Key[0] == 1)
            {
                m_Key[0] = 0;
            }
        }
        else if(index == 1)
        {
            if (m_Key[1] == 0)
            {
                m_Key[1] = 1;
            }
            else if (m_Key[1] == 1)
            {
                m_Key[1] = 0;
            }
        }
        else if(index == 2)
        {
            if (m_Key[2] == 0)
            {
                m_Key[2] = 1;
            }
            else if (m_Key[2] == 1)
            {
                m_Key[2] = 2;
            }
            else if (m_Key[2] == 2)
            {
                m_Key[2] = 0;
            }
        }
        else if (index == 3)
        {
            if (m_Key[3] == 0)
            {
                m_Key[3] = 1;
            }
            else if (m_Key[3] == 1)
            {
                m_Key[3] = 0;
            }
        }
        else if (index == 4)
        {
            if (m_Key[4] == 0)
            {
                m_Key[4] = 1;
            }
            else if (m_Key[4] == 1)
            {
                m_Key[4] = 2;
            }
            else if (m_Key[4] == 2)
            {
                m_Key[4] = 0;
            }
        }
        else if (index == 5)
        {
            if (m_Key[5] == 0)
            {
                m_Key[5] = 1;
            }
            else if (m_Key[5] == 1)
            {
                m_Key[5] = 0;
            }
        }
        SetSprite();

        // The check runs after every press, so the lock opens on the press that completes the
        // pose; the first mismatch returns early.
        for (int i = 0; i < m_Key.Length; i++)
        {
            if (m_Key[i] != m_TrueKey[i])
            {
                return;
            }
        }
        LockOpen();
    }

    /// <summary>
    /// For two-state parts, a value other than 0 or 1 leaves their images as they were.
    /// </summary>
    private void SetSprite()
    {
        if (m_Key[0] == 0)
        {
            MonkeyHead[0].enabled = true;
            MonkeyHead[1].enabled = false;
        }
        else if (m_Key[0] == 1)
        {
            MonkeyHead[0].enabled = false;
            MonkeyHead[1].enabled = true;
        }

        if (m_Key[1] == 0)
        {
            MonkeyTail[0].enabled = true;
            MonkeyTail[1].enabled = false;
        }
        else if (m_Key[1] == 1)
        {
            MonkeyTail[0].enabled = false;
            MonkeyTail[1].enabled = true;
        }

        // If m_Key[2] is not a valid index into MnekeyLeftLeg, every left-leg object ends up
        // inactive.
        for (int i = 0; i < MnekeyLeftLeg.Length; i++)
        {
            if (i == m_Key[2])
            {
                MnekeyLeftLeg[i].SetActive(true);
            }
            else
            {
                MnekeyLeftLeg[i].SetActive(false);
            }
        }

        if (m_Key[3] == 0)
        {
            MnekeyLeftHand[0].enabled = true;
            MnekeyLeftHand[1].enabled = true;
            MnekeyLeftHand[2].enabled = true;
            MnekeyLeftHand[3].enabled = false;
            MnekeyLeftHand[4].enabled = false;
            MnekeyLeftHand[5].enabled = false;
        }
        else if (m_Key[3] == 1)
        {
            MnekeyLeftHand[0].enabled = false;
            MnekeyLeftHand[1].enabled = false;
            MnekeyLeftHand[2].enabled = false;
            MnekeyLeftHand[3].enabled = true;
            MnekeyLeftHand[4].enabled = true;
            MnekeyLeftHand[5].enabled = true;
        }

        for (int i = 0; i < MnekeyRightLeg.Length; i++)
        {
            if (i == m_Key[4])
            {
                MnekeyRightLeg[i].SetActive(true);
            }
            else
            {
                MnekeyRightLeg[i].SetActive(false);
            }
        }

        if (m_Key[5] == 0)
        {
            MnekeyRightHand[0].enabled = true;
            MnekeyRightHand[1].enabled = true;
            MnekeyRightHand[2].enabled = true;
            MnekeyRightHand[3].enabled = false;
            MnekeyRightHand[4].enabled = false;
            MnekeyRightHand[5].enabled = false;
        }
        else if (m_Key[5] == 1)
        {
            MnekeyRightHand[0].enabled = false;
            MnekeyRightHand[1].enabled = false;
            MnekeyRightHand[2].enabled = false;
            MnekeyRightHand[3].enabled = true;
            MnekeyRightHand[4].enabled = true;
            MnekeyRightHand[5].enabled = true;
        }
    }

    /// <summary>
    /// UI上一個枴杖按鈕Click呼叫
    /// 只是為了讓carry的枴杖變平
    /// </summary>
    public void UseLeg()
    {
        // Forces the left leg to state 0 but skips the solution check, so the lock is not opened
        // here even if the pose now matches m_TrueKey.
        m_Key[2] = 0;
        SetSprite();
    }
}
