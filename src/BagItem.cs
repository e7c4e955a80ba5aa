/*
 * Displays one slot of a Window_Bag. Refresh fills the slot from an ItemInfo and shows it, Clear
 * empties and hides it, and Select or UnSelect toggle the outline and scale that mark the chosen
 * item. Init must run first, because it caches the owning bag, the icon's RectTransform and its
 * Outline, and every other method uses them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BagItem : MonoBehaviour
{
    public Image m_Trigger;
    public Image m_Icon;

    Outline m_OutLine;
    public RectTransform m_IconTrans { get; private set; }

    public ItemInfo m_Info
    {
        get; private set;
    }
    public Window_Bag m_Bag { get; private set; }

    public void Init(Window_Bag bag)
    {
        m_Bag = bag;
        m_IconTrans = m_Icon.rectTransform;
        m_OutLine = m_Icon.GetComponent<Outline>();
    }

    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        m_Icon.sprite = info.m_Sprite;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Clear resets the selection outline and scale and hides the slot. m_Info becomes null.
    /// </summary>
    public void Clear()
    {
        m_Info = null;
        m_Icon.sprite = null;
        m_OutLine.enabled = false;
        m_IconTrans.localScale = new Vector3(1, 1, 1);
        gameObject.SetActive(false);
    }

    public void UnSelect()
    {
        m_OutLine.enabled = false;
        m_IconTrans.localScale = new Vector3(1, 1, 1);
    }

    public void Select()
    {
        m_OutLine.enabled = true;
        // A selected icon grows to 1.25 times its size; UnSelect and Clear set it back to 1.
        m_IconTrans.localScale = new Vector3(1.25f, 1.25f, 1.25f);
    }

    public void Btn_ItemClick()
    {
        // A click only plays the button sound and hands this slot to the bag, which decides what
        // selecting it means.
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        m_Bag.SelectItem(this);
    }
}
