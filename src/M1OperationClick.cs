using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Counts clicks on an operation and shows one score sprite per click. On the m_MaxClickNum-th
/// click it grants m_GetItemNames, removes m_DeleteItemNames from the bag and completes the
/// operation. Clicks only count while any required bag item is selected.
/// </summary>
public class M1OperationClick : OperationBase , IPointerClickHandler
{
    public int m_MaxClickNum;
    public Image m_ScoreImage;
    public Sprite[] m_ClickSprites;

    /// <summary>
    /// 已经点击的次数
    /// </summary>
    private int m_NowClickCount = 0;

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        //如果需要正确物品显示才可以使用
        Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && !window_Bag.IsSelect(m_NeedSelectItemName))
        {
            if(!string.IsNullOrEmpty(m_FailedTopTextId)) UIRoot.Instance.ShowTop(m_FailedTopTextId);
        }
        else
        {
            //已经点击次数加1
            m_NowClickCount += 1;
            int clickNum = m_NowClickCount - 1;
            // Click n shows m_ClickSprites[n-1], so with m_MaxClickNum 3, sprites 0, 1 and 2
            // appear and the third click completes. Later clicks keep indexing further, and the
            // exact-equality check means completion runs once.
            m_ScoreImage.sprite = m_ClickSprites[clickNum];
            //判断是否已经点击到最大点击次数
            if (m_NowClickCount == m_MaxClickNum)
            {
                for (int i = 0; i < m_GetItemNames.Length; i++)
                {
                    window_Bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
                }
                for (int i = 0; i < m_DeleteItemNames.Length; i++)
                {
                    window_Bag.DeleteItem(m_DeleteItemNames[i]);
                }
                //完成操作
                CompleteTween();
            }
        }
        
    }
}
