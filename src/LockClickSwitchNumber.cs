/*
 * Digit-wheel lock: button 0 lowers and button 1 raises the value in m_MyKey[number]. The value is
 * shown in m_Texts and as a row of Notes objects. number is never assigned, so it stays 0 and only
 * the first slot changes. LockOpen runs only from the lower button, when the value lands on 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickSwitchNumber : LockBase
{
    public Text[] m_Texts;
    public int[] m_MyKey;
    private int number;
    public GameObject[] Notes;
    public int m_MaxKey = 10;

    public override void Btn_TriggerClick(int index)
    {
        if(index == 0)
        {
            // Decrementing from 0 wraps to m_MaxKey - 1.
            m_MyKey[number] = (m_MyKey[number] - 1 + m_MaxKey) % (m_MaxKey);
            m_Texts[number].text = m_MyKey[number].ToString();
            // Logs the notes threshold, the same Ceil value that the loop below compares against.
            Debug.Log(Mathf.Ceil(m_MyKey[number] / 2f));
            for (int i = 0; i < Notes.Length; i++)
            {
                // Ceil rounds the half up, so value 5 gives 3 and notes 0 to 3 are shown.
                if (i <= Mathf.Ceil(m_MyKey[number] / 2f))
                {
                    Notes[i].SetActive(true);
                }
                else
                {
                    Notes[i].SetActive(false);
                }
            }
            if (m_MyKey[number] == 0)
            {
                LockOpen();
            }
        }
        else if (index == 1)
        {
            // At 9 the raise button keeps the value and only redraws the text and notes, so going
            // up never wraps to 0.
            if(m_MyKey[number] == 9)
            {
                m_Texts[number].text = m_MyKey[number].ToString();
                for (int i = 0; i < Notes.Length; i++)
                {
                    if (i <= Mathf.Ceil(m_MyKey[number] / 2f))
                    {
                        Notes[i].SetActive(true);
                    }
                    else
                    {
                        Notes[i].SetActive(false);
                    }
                }
            }
            else
            {
                // Increments in place and then takes the remainder, so with m_MaxKey 10 a value of
                // 4 becomes 5.
                m_MyKey[number] = ++m_MyKey[number] % (m_MaxKey);
                m_Texts[number].text = m_MyKey[number].ToString();
                Debug.Log(Mathf.Ceil(m_MyKey[number] / 2f));
                for (int i = 0; i < Notes.Length; i++)
                {
                    if (i <= Mathf.Ceil(m_MyKey[number] / 2f))
                    {
                        Notes[i].SetActive(true);
                    }
                    else
                    {
                        Notes[i].SetActive(false);
                    }
                }

            }
        }
    }

}
