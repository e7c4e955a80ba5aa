/*
 * Runs a sliding-block lock on a grid of cells, m_CheckBoard, where 1 marks a cell covered by a
 * piece. Each piece's drag item calls DragBegin, DragMove and DragEnd in that order. DragBegin
 * stores the piece's transform, start position and clamp limits in shared fields that the other
 * two read, so one drag is tracked at a time. DragEnd snaps the piece to whole cells, moves its
 * marks on the board and opens the lock once m_TargetItem sits on the target cell.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LockKlotskiBase : LockBase
{
    public int m_SizeX;
    public int m_SizeY;
    public float m_GridSize;
    public LockKlotskiDragItem m_TargetItem;
    public int m_TargetX;
    public int m_TargetY;
    LockKlotskiDragItem[] m_AllItems;
    int[,] m_CheckBoard;
    /// <summary>
    /// Must run before any drag, since it builds the board and hands each piece this lock. A piece
    /// lying outside the m_SizeX by m_SizeY grid makes the marking throw.
    /// </summary>
    public override void Init(params string[] itemName)
    {
        if(itemName.Length > 0)
        {
            m_BagItemName = itemName[0];
        }

        #region 棋子地图初始化
        m_CheckBoard = new int[m_SizeX, m_SizeY];
        m_AllItems = new LockKlotskiDragItem[m_Triggers.Length];
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_AllItems[i] = m_Triggers[i].GetComponent<LockKlotskiDragItem>();
            m_AllItems[i].Init(this);
            // Every cell the piece covers is marked.
            for (int j = 0; j < m_AllItems[i].m_SizeX; j++)
            {
                for (int k = 0; k < m_AllItems[i].m_SizeY; k++)
                {
                    m_CheckBoard[m_AllItems[i].m_PosX + j, m_AllItems[i].m_PosY + k] = 1;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// True when any cell of the SizeX by SizeY block at (X, Y) is filled; a piece's scan checks
    /// every row or column it spans.
    /// </summary>
    bool IsFilled(int X, int Y, int SizeX, int SizeY)
    {
        for (int i = 0; i < SizeX; i++)
        {
            for (int j = 0; j < SizeY; j++)
            {
                if (m_CheckBoard[X + i, Y + j] == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void ChargeOpen()
    {
        if(m_TargetItem.m_PosX == m_TargetX && m_TargetItem.m_PosY == m_TargetY)
        {
            LockOpen();
        }
    }


    RectTransform m_trans;
    Vector2 m_regionPos;
    float minX;
    float maxX;
    float minY;
    float maxY;
    public void DragBegin(LockKlotskiDragItem Item)
    {
        m_trans = Item.GetComponent<RectTransform>();
        m_regionPos = m_trans.anchoredPosition;
        //检测边界
        if (Item.m_MoveType == 0)
        {
            //横向移动
            int left, right;
            left = right = Item.m_PosX;
            // Walks left one column at a time, checking every row the piece spans, and stops at
            // the first blocked column or the board edge; left ends as the furthest free column.
            for (int i = Item.m_PosX - 1; i >= 0; i--)
            {
                if (IsFilled(i, Item.m_PosY, 1, Item.m_SizeY))
                {
                    break;
                }
                left--;
            }
            for (int i = Item.m_PosX + Item.m_SizeX; i < m_CheckBoard.GetLength(0); i++)
            {
                if (IsFilled(i, Item.m_PosY, 1, Item.m_SizeY))
                {
                    break;
                }
                right++;
            }
            // Take a one-wide piece at m_PosX 2 with one free column to its left, two to its right
            // and m_GridSize 100: left is 1 and right is 4, so the piece may slide from x-100 to
            // x+200.
            minX = m_trans.anchoredPosition.x - (Item.m_PosX - left) * m_GridSize;
            maxX = m_trans.anchoredPosition.x + (right - Item.m_PosX) * m_GridSize;
        }
        else if (Item.m_MoveType == 1)
        {
            //纵向移动
            int up, down;
            up = down = Item.m_PosY;
            for (int i = Item.m_PosY - 1; i >= 0; i--)
            {
                if (IsFilled(Item.m_PosX, i, Item.m_SizeX, 1))
                {
                    break;
                }
                up--;
            }
            for (int i = Item.m_PosY + Item.m_SizeY; i < m_CheckBoard.GetLength(1); i++)
            {
                if (IsFilled(Item.m_PosX, i, Item.m_SizeX, 1))
                {
                    break;
                }
                down++;
            }
            // Row indexes grow downward while anchored y grows upward. So the free rows below
            // (down) set the lower y limit, and the free rows above (up) set the upper one.
            minY = m_trans.anchoredPosition.y - (down - Item.m_PosY) * m_GridSize;
            maxY = m_trans.anchoredPosition.y + (Item.m_PosY - up) * m_GridSize;
        }
        else
        {

        }
    }

    public void DragMove(LockKlotskiDragItem Item, Vector2 Delta)
    {
        if (Item.m_MoveType == 0)
        {
            // Only the movement axis follows the pointer, clamped to the free cells found in
            // DragBegin.
            m_trans.anchoredPosition =
            new Vector2(Mathf.Clamp(m_trans.anchoredPosition.x + Delta.x, minX, maxX),
                        m_trans.anchoredPosition.y);
        }
        else if (Item.m_MoveType == 1)
        {
            m_trans.anchoredPosition =
            new Vector2(m_trans.anchoredPosition.x,
                        Mathf.Clamp(m_trans.anchoredPosition.y + Delta.y, minY, maxY));
        }
        else
        {

        }
    }

    public void DragEnd(LockKlotskiDragItem Item)
    {
        if (Item.m_MoveType == 0)
        {
            //横向移动
            float distance = m_trans.anchoredPosition.x - m_regionPos.x;
            // A drag under 10 units counts as no move: the piece snaps back and the board is
            // unchanged.
            if (Mathf.Abs(distance) < 10)
            {
                m_trans.anchoredPosition = m_regionPos;
                return;
            }
            int count;
            // Rounds away from zero, so any drag of 10 units or more moves at least one cell that
            // way. With m_GridSize 100, +130 becomes 2 cells and -130 becomes -2. The clamp keeps
            // the drag within whole free cells, so the rounded count does not pass them.
            if (distance > 0) count = Mathf.CeilToInt(distance / m_GridSize);
            else count = Mathf.FloorToInt(distance / m_GridSize);
            m_regionPos.x += count * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            //改变地图数据
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                for (int j = 0; j < Item.m_SizeY; j++)
                {
                    // Old cells are cleared before new ones are marked, so cells shared by the old
                    // and new placement stay marked.
                    m_CheckBoard[Item.m_PosX + i, Item.m_PosY + j] = 0;
                }
            }
            Item.m_PosX += count;
            for (int i = 0; i < Item.m_SizeX; i++)
            {
                for (int j = 0; j < Item.m_SizeY; j++)
                {
                    m_CheckBoard[Item.m_PosX + i, Item.m_PosY + j] = 1;
                }
            }
        }
        else if (Item.m_MoveType == 1)
        {
            //纵向移动
            float distance = m_trans.anchoredPosition.y - m_regionPos.y;
            if (Mathf.Abs(distance) < 10)
            {
                m_trans.anchoredPosition = m_regionPos;
                return;
            }
            int count;
            if (distance > 0) count = Mathf.CeilToInt(distance / m_GridSize);
            else count = Mathf.FloorToInt(distance / m_GridSize);
            m_regionPos.y += count * m_GridSize;
            m_trans.anchoredPosition = m_regionPos;
            //改变地图数据
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                for (int j = 0; j < Item.m_SizeX; j++)
                {
                    m_CheckBoard[Item.m_PosX + j, Item.m_PosY + i] = 0;
                }
            }
            // Subtracted because a positive y drag moves up, toward smaller row indexes.
            Item.m_PosY -= count;
            for (int i = 0; i < Item.m_SizeY; i++)
            {
                for (int j = 0; j < Item.m_SizeX; j++)
                {
                    m_CheckBoard[Item.m_PosX + j, Item.m_PosY + i] = 1;
                }
            }
        }
        else
        {

        }

        // Short drags return above without reaching this check.
        ChargeOpen();
    }
}
