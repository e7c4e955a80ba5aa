/*
 * Runs the OperationBase completion on click, optionally only when a given bag item is selected.
 * With a wrong or missing item, it may show m_CantDoTopText and make m_showHideImage visible for
 * four seconds. It does not record the operation, change bag items or clear the selection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationClick : OperationBase, IPointerClickHandler
{
    public string m_CantDoTopText;
    public string m_SelectItemTipName;
    public Image m_showHideImage;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(m_NeedSelectItemName))
        {
            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag.IsSelect(m_NeedSelectItemName))
            {
                CompleteTween();
            }
            else
            {
                // With m_SelectItemTipName set, the refusal text appears only when that item is
                // the one selected; without it, any wrong selection shows the text.
                if (!string.IsNullOrEmpty(m_SelectItemTipName))
                {
                    if (bag.IsSelect(m_SelectItemTipName) && !string.IsNullOrEmpty(m_CantDoTopText))
                        UIRoot.Instance.ShowTop(m_CantDoTopText);
                }
                else
                {
                    if (!string.IsNullOrEmpty(m_CantDoTopText))
                        UIRoot.Instance.ShowTop(m_CantDoTopText);
                }
                if (m_showHideImage)
                {
                    m_showHideImage.Visiable();
                    CoroutineManager.Instance.DelayStart(4, () =>
                    {
                        m_showHideImage.InVisiable();
                    });
                }
            }
        }
        else
        {
            CompleteTween();
        }
    }
}
