/*
 * On click, checks that the required bag item is selected, then gives m_GetItemNames, removes
 * m_DeleteItemNames, runs CompleteTween, records m_OperationName and clears the bag selection. A
 * refused click shows the optional failure text and changes nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationGet : OperationBase, IPointerClickHandler
{
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && !bag.IsSelect(m_NeedSelectItemName))
        {
            if (!string.IsNullOrEmpty(m_FailedTopTextId))
            {
                UIRoot.Instance.ShowTop(m_FailedTopTextId);
            }
            return;
        }

        // Items change before CompleteTween runs, so m_EventTriggerComplete already sees the
        // updated bag.
        for (int i = 0; i < m_GetItemNames.Length; i++)
        {
            bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
        }
        for (int i = 0; i < m_DeleteItemNames.Length; i++)
        {
            bag.DeleteItem(m_DeleteItemNames[i]);
        }
        CompleteTween();
        GameDataManager.SetOperation(m_OperationName);
        bag.UnSelect();
    }
}
