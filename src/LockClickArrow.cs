/*
 * Runs a sliding-piece lock. Each cell in m_Triggers holds a value in m_key, and 0 marks an empty
 * cell. A first click selects a piece, and a later click on an empty neighbour swaps the two
 * values. Neighbours come from the LockClickPoint at the same index in m_PointNextIndex. SetSprite
 * redraws all cells from m_key after every click that follows a selection, and LockOpen runs once
 * the leading cells of m_key equal m_Truekey.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;

/// <summary>
/// 方向锁
/// </summary>
public class LockClickArrow : LockBase
{
    /// <summary>
    /// Current value of each cell, indexed like m_Triggers; it is swapped in place as pieces move,
    /// so it is the whole puzzle state.
    /// </summary>
    public int[] m_key;
    /// <summary>
    /// Target layout; only the first m_Truekey.Length entries of m_key are compared against it.
    /// </summary>
    public int[] m_Truekey;
    /// <summary>
    /// Index of the selected cell, or -1 before the first selection; the shown code never sets it
    /// back to -1.
    /// </summary>
    private int m_BeforeSelect=-1;
    /// <summary>
    /// For each cell, the LockClickPoint whose NextIndex lists the cells a piece there may move
    /// into.
    /// </summary>
    public LockClickPoint[] m_PointNextIndex;
    private int MidKey;
    public int Type;
    /// <summary>
    /// With Type 0, values 1 to 6 use sprites 0 to 5; with Type 1, only values 1 and 2 use sprites
    /// 0 and 1.
    /// </summary>
    public Sprite[ ] m_Sprites;

    public override void Init(params string[] itemName)
    {
        base.Init(itemName);
        // Draws the starting m_key so empty cells are hidden before any click.
        SetSprite();
    }

    public override void Btn_TriggerClick(int index)
    {
        if (m_BeforeSelect == -1)
        {
            // Only a cell with a positive value can be the first selection; clicks on empty cells
            // do nothing until then.
            if (m_key[index] > 0)
            {
                m_BeforeSelect = index;
                m_Triggers[index].color = Color.grey;
            }
        }
        else
        {
            // Clicking another occupied cell only moves the selection there.
            if (m_key[index] != 0)
            {

                m_Triggers[m_BeforeSelect].color = Color.white;
                m_Triggers[index].color = Color.grey;
                m_BeforeSelect = index;

            }
            else if(m_key[index]==0)
            {
                // Example: m_key {1,0}, cell 0 selected and its NextIndex holding 1; clicking cell
                // 1 gives {0,1}, and cell 1 stays selected so the piece can keep moving.
                for (int i = 0; i < m_PointNextIndex[m_BeforeSelect].NextIndex.Length; i++)
                {
                    if (index == m_PointNextIndex[m_BeforeSelect].NextIndex[i])
                    {
                       
                        MidKey = m_key[index];
                        m_key[index] = m_key[m_BeforeSelect];
                        m_key[m_BeforeSelect] = MidKey;
                        m_Triggers[m_BeforeSelect].color = Color.white;
                        m_Triggers[index].color = Color.grey;
                        m_BeforeSelect = index;
                    }
                }
            }
            SetSprite();
        }

        // Runs on every click, including clicks that change nothing.
        for (int c = 0; c < m_Truekey.Length; c++)
        {
            if (m_key[c] != m_Truekey[c])
                return;
        }

        LockOpen();
    }

    void SetSprite()
    {
        if (Type == 0)
        {
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                // Value 0 calls InVisiable and skips the sprite checks; a value with no matching
                // branch keeps its old sprite.
                if (m_key[i] == 0)
                {
                    m_Triggers[i].InVisiable();
                    continue;
                }
                if (m_key[i] == 1)
                {
                    m_Triggers[i].sprite = m_Sprites[0];
                    m_Triggers[i].Visiable();
                }
                if (m_key[i] == 2)
                {
                    m_Triggers[i].sprite = m_Sprites[1];
                    m_Triggers[i].Visiable();
                }
                if (m_key[i] == 3)
                {
                    m_Triggers[i].sprite = m_Sprites[2];
                    m_Triggers[i].Visiable();
                }
                if (m_key[i] == 4)
                {
                    m_Triggers[i].sprite = m_Sprites[3];
                    m_Triggers[i].Visiable();
                }
                if (m_key[i] == 5)
                {
                    m_Triggers[i].sprite = m_Sprites[4];
                    m_Triggers[i].Visiable();
                }
                if (m_key[i] == 6)
                {
                    m_Triggers[i].sprite = m_Sprites[5];
                    m_Triggers[i].Visiable();
                }
            }
        }
        else if (Type == 1)
        {
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                if (m_key[i] == 0)
                {
                    m_Triggers[i].InVisiable();
                    continue;
                }
                if (m_key[i] == 1)
                {
                    m_Triggers[i].sprite = m_Sprites[0];
                    m_Triggers[i].Visiable();
                }
                if (m_key[i] == 2)
                {
                    m_Triggers[i].sprite = m_Sprites[1];
                    m_Triggers[i].Visiable();
                }
                
            }
        }
    }

}
