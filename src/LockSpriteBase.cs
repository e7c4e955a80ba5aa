/*
 * Each trigger cycles through m_Sprites on click, wrapping after the last sprite. The lock opens
 * when every trigger's sprite index equals m_Key. Init shows a preset m_MyKey, or else the first
 * sprite everywhere. LockReset puts all back to the first sprite without checking the key.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockSpriteBase : LockBase
{
    public Sprite[] m_Sprites;
    public int[] m_Key;
    public int[] m_MyKey;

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
        m_MyKey[index] = ++m_MyKey[index] % m_Sprites.Length;
        m_Triggers[index].sprite = m_Sprites[m_MyKey[index]];
        for (int i = 0; i < m_MyKey.Length; i++)
        {
            if (m_MyKey[i] != m_Key[i])
            {
                return;
            }
        }
        LockOpen();
    }
    public void LockReset()
    {
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_MyKey[i] = 0;
            m_Triggers[i].sprite = m_Sprites[m_MyKey[i]];
        }
    }
}
