/*
 * Twelve slots each hold a line number in m_Key: six on top (indexes 0 to 5) and six below (6 to
 * 11). SetLine attaches a line's first end to the top slot holding its number and its second end
 * to the bottom slot holding it. Clicking two slots in the same row swaps their numbers and
 * redraws. The lock opens when each line links its required top and bottom pair.
 */
using DG.Tweening;
using UnityEngine;

public class LockExchangeLine : LockBase
{
    public UnityEngine.UI.Image[] BtnColor;
    public int[] m_Key;
    public RectTransform[] LinePoint;
    public DrawLineUseImage[] DrawLine;
    RectTransform MidRect;
    int MidKey;
    int m_Select = -1;
    void Start()
    {
        Init();
        SetLine();
    }
    /// <summary>
    /// 被选中的那一方必须选中
    /// </summary>
    public override void Btn_TriggerClick(int index)
    {

        // With nothing selected, the click only selects and greys the slot; the win check below
        // still runs.
        if (m_Select < 0)
        {
            m_Select = index;
            BtnColor[m_Select].DOComplete();
            BtnColor[m_Select].DOColor(Color.grey, 0.1f);
        }
        else
        {
            // A second click in the same row as the selection swaps the two numbers and clears the
            // selection, so clicking the selected slot again just deselects it. A click in the
            // other row moves the selection there instead.
            if (m_Select < 6)
            {
                if (index < 6)
                {
                    MidKey = m_Key[m_Select];
                    m_Key[m_Select] = m_Key[index];
                    m_Key[index] = MidKey;
                    SetLine();
                    BtnColor[m_Select].DOComplete();
                    BtnColor[m_Select].DOColor(Color.white, 0.1f);
                    m_Select = -1;
                }
                else
                {
                    // The white tween is completed at once, so the old slot turns white
                    // immediately before the new one greys.
                    BtnColor[m_Select].DOColor(Color.white, 0.1f);
                    BtnColor[m_Select].DOComplete();
                    m_Select = index;
                    BtnColor[index].DOColor(Color.grey, 0.1f);
                }
            }
            else
            {
                if (index < 6)
                {
                    BtnColor[m_Select].DOColor(Color.white, 0.1f);
                    BtnColor[m_Select].DOComplete();
                    m_Select = index;
                    BtnColor[index].DOColor(Color.grey, 0.1f);
                }
                else
                {
                    MidKey = m_Key[m_Select];
                    m_Key[m_Select] = m_Key[index];
                    m_Key[index] = MidKey;
                    SetLine();
                    BtnColor[m_Select].DOComplete();
                    BtnColor[m_Select].DOColor(Color.white, 0.1f);
                    m_Select = -1;
                }
            }
        }
        // Each pair names a top slot and the bottom slot that must hold the same line number; for
        // example, the line fixed to top slot 0 must end at bottom slot 8.
        if (m_Key[0] == m_Key[8])
        {
            if (m_Key[1] == m_Key[10])
            {
                if (m_Key[2] == m_Key[6])
                {
                    if (m_Key[3] == m_Key[7])
                    {
                        if (m_Key[4] == m_Key[11])
                        {
                            if (m_Key[5] == m_Key[9])
                            {
                                LockOpen();
                            }
                        }
                    }
                }
            }
        }
    }
    void SetLine()
    {
        DrawLine[m_Key[0]].Point1 = LinePoint[0];
        DrawLine[m_Key[6]].Point2 = LinePoint[6];

        DrawLine[m_Key[1]].Point1 = LinePoint[1];
        DrawLine[m_Key[7]].Point2 = LinePoint[7];

        DrawLine[m_Key[2]].Point1 = LinePoint[2];
        DrawLine[m_Key[8]].Point2 = LinePoint[8];

        DrawLine[m_Key[3]].Point1 = LinePoint[3];
        DrawLine[m_Key[9]].Point2 = LinePoint[9];

        DrawLine[m_Key[4]].Point1 = LinePoint[4];
        DrawLine[m_Key[10]].Point2 = LinePoint[10];

        DrawLine[m_Key[5]].Point1 = LinePoint[5];
        DrawLine[m_Key[11]].Point2 = LinePoint[11];
    }
}
