/*
 * Opens a lock once two inputs both match: a name typed with the first four trigger buttons and an
 * age picked with the fifth. Typed pieces collect in stringList, are joined into m_NameText, and
 * are checked against m_NameKey. The age button steps m_MyKey and checks it against m_Key.
 * isNameOK and isAgeOK keep each result between clicks, so either input may be finished first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 一样锁3
/// </summary>
public class M14Blank : LockBase
{
    public Text m_AgeTexts;
    public int m_Key;
    /// <summary>
    /// Starts at 0 and wraps; with m_MaxKey 10, a click at 9 steps it to 0.
    /// </summary>
    protected int m_MyKey;
    public int m_MaxKey = 10;
    public Text m_NameText;
    public string m_NameKey;
    List<string> stringList = new List<string>();
    public int MaxKey = 4;

    private bool isNameOK;
    private bool isAgeOK;

    void UpdataShow()
    {
        string name = string.Empty;
        foreach (var item in stringList)
        {
            name += item;
        }
        if (m_NameText != null)
        {
            m_NameText.text = name;
        }
    }

    public override void Btn_TriggerClick(int index)
    {
        if (index < 4)
        {
            m_NameText.DOFade(1, 0);
            // Each input button carries its piece in LockClickInputItem.str; "backspace" and
            // "delete" act as commands, and any other string is appended.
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
            // Counts pieces rather than characters. With MaxKey 4, a fifth piece goes to the else
            // branch even if the joined text is short.
            if (stringList.Count <= MaxKey)
            {
                string str = string.Empty;
                foreach (var item in stringList)
                {
                    str += item;
                }
                if (m_NameText != null)
                {
                    m_NameText.text = str;
                }
                if (str == m_NameKey)
                {
                    UpdataShow();
                    isNameOK = true;
                    // Persists that the name was solved; this code never clears the flag, even if
                    // the name is later changed.
                    if (!GameDataManager.GetOperation("M14NameOK"))
                    {
                        GameDataManager.SetOperation("M14NameOK");
                    }
                }
                else
                {
                    UpdataShow();
                    isNameOK = false;
                }
            }
            else
            {
                // Three 0.1 s yoyo loops flash the text red. Only after they finish is the input
                // cleared and the colour set back to black.
                m_NameText.DOColor(Color.red, 0.1f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
                {
                    stringList.Clear();
                    UpdataShow();
                    isNameOK = false;
                    m_NameText.color = Color.black;
                });

            }
        }


        if (index == 4)
        {
            m_MyKey = (m_MyKey + 1) % m_MaxKey;
            m_AgeTexts.text = m_MyKey.ToString();
            if (m_MyKey != m_Key)
            {
                isAgeOK = false;
            }
            else
            {
                isAgeOK = true;
            }
        }

        // Checked on every click, so the lock opens on whichever input completes the pair.
        if (isAgeOK && isNameOK)
        {
            LockOpen();
        }
    }
}
