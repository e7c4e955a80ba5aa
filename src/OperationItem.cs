/*
 * Performs the same bag exchange as a click handler, but first requires m_Condition to be a
 * recorded operation. It reports each refusal to the current mission through DoFail, passing
 * m_OperationName. On success it gives and removes items, runs CompleteTween, records the
 * operation and clears the selection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OperationItem : OperationBase, IPointerClickHandler
{
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // A failed condition reports DoFail and stops.
        if (!string.IsNullOrEmpty(m_Condition) && !GameDataManager.GetOperation(m_Condition))
        {
            // SendMessage finds DoFail by name on the mission, so renaming that method breaks this
            // call without a compile error.
            MissionManager.Instance.m_MissionNow.SendMessage("DoFail", m_OperationName);
            return;
        }

        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (!string.IsNullOrEmpty(m_NeedSelectItemName) && !bag.IsSelect(m_NeedSelectItemName))
        {
            // A wrong item reports DoFail and returns.
            MissionManager.Instance.m_MissionNow.SendMessage("DoFail", m_OperationName);
            if (!string.IsNullOrEmpty(m_FailedTopTextId))
            {
                UIRoot.Instance.ShowTop(m_FailedTopTextId);
            }
            return;
        }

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
