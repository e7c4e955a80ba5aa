/*
 * Number wheels shown as text: each click raises one digit, wrapping to 0 at m_MaxKey (0 to 9 by
 * default), and displays it. The lock opens when every digit equals m_Key. The counters are
 * allocated in Start, before Init.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockSliderText : LockBase
{
    public Text[] m_Texts;
    public int[] m_Key;
    protected int[] m_MyKey;
    public int m_MaxKey = 10;
    void Start()
    {
        m_MyKey = new int[m_Key.Length];
        Init();
    }

    public override void Btn_TriggerClick(int index)
    {
        m_MyKey[index] = ++m_MyKey[index] % m_MaxKey;
        m_Texts[index].text = m_MyKey[index].ToString();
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
