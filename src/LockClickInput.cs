/*
 * Keypad lock: each trigger carries a LockClickInputItem string, and clicks edit a list of
 * entries. The list is joined, shown in m_Text and compared with m_Key[0]. The strings backspace
 * and delete remove the last entry or all entries, and any other string is appended. Only Type 0
 * is checked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockClickInput : LockBase
{
    public Text m_Text;
    public string[] m_Key;

    private List<string> stringList = new List<string>();
    public int Type;    //0：字母数字序列


    public int MaxKey = 4;
    /// <summary>
    /// 点击
    /// </summary> 
    public override void Btn_TriggerClick(int index)
    {
        // Restores full alpha at once, with zero duration, before the text is updated.
        m_Text.DOFade(1,0);
        switch (m_Triggers[index].GetComponent<LockClickInputItem>().str)
        {
            case "backspace":
                if (stringList.Count != 0)
                {
                    stringList.RemoveAt(stringList.Count - 1);
                }
                break;
            case "delete":
                stringList.Clear();
                break;
            default:
                stringList.Add(m_Triggers[index].GetComponent<LockClickInputItem>().str);
                break;
        }

        if (Type == 0)
        {
            // The entry is added before this check, so with MaxKey 4 the fifth entry fails it and
            // starts the red flash, after which the list is cleared.
            if (stringList.Count <= MaxKey)
            {
                string input = string.Empty;

                foreach (var item in stringList)
                {
                    input += item;
                }

                if (m_Text != null)
                {
                    m_Text.text = input;
                }

                if (input == m_Key[0])
                {
                    UpdataShow();
                    LockOpen();
                }
            }
            else
            {
                // Three 0.1 s yoyo loops go red, back, then red again; the callback then empties
                // the input and sets the colour to black.
                m_Text.DOColor(Color.red, 0.1f).SetLoops(3, LoopType.Yoyo).OnComplete(() => 
                {
                    stringList.Clear();
                    UpdataShow();
                    m_Text.color = Color.black;
                });
            }
        }
    }

    private void UpdataShow()
    {
        string input = string.Empty;

        foreach (var item in stringList)
        {
            input += item;
        }


        if (m_Text != null)
        {
            m_Text.text = input;
        }
    }
}
