/*
 * Fills six slots with items taken from the bag. Clicking slot index reads which of CatM13Item2 to
 * CatM13Item7 is selected in Window_Bag. It then shows that slot's object for the item, records a
 * code for the item in m_Key, and removes the item from the bag. After each click the codes are
 * compared with m_TrueKey, and LockOpen runs when all of them match. KeyToZero is public and
 * empties a slot so it can take an item again.
 */
using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// M13续加锁
/// </summary>
public class M13PutControl : LockBase
{
    /// <summary>
    /// Objects shown for slot 0, where element n is the nth item in the order Item2, Item3, Item4,
    /// Item5, Item6, Item7; Put1Object to Put5Object use the same order for slots 1 to 5, so each
    /// array needs six entries.
    /// </summary>
    public GameObject[] PutObject;
    public GameObject[] Put1Object;
    public GameObject[] Put2Object;
    public GameObject[] Put3Object;
    public GameObject[] Put4Object;
    public GameObject[] Put5Object;
    /// <summary>
    /// Wanted code per slot. It can be at most six long, because the final loop indexes m_Key by
    /// its length.
    /// </summary>
    public int[] m_TrueKey;
    /// <summary>
    /// Code held in each slot, 0 while empty. Item2 to Item7 map to codes 2, 4, 6, 5, 8 and 9, so a
    /// code is not the item's number.
    /// </summary>
    private int[] m_Key = new int[6];
    public UnityEvent UseEvent;

    public override void Btn_TriggerClick(int index)
    {
        // The bag window gives the current selection and holds the item stock that each placement
        // uses up.
        Window_Bag Window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Only the first matching selected item is placed, and it is removed from the bag, so each
        // item can fill one slot at a time. An occupied slot takes nothing until KeyToZero empties
        // it.
        if (m_Key[index] != 0) return;
        // The checks run in item order, so if IsSelect reported several items, the lowest-numbered
        // one would be placed.
        if (index == 0)
        {
            if (Window_Bag.IsSelect("CatM13Item2"))
            {
                PutObject[0].SetActive(true);
                m_Key[0] = 2;
                Window_Bag.DeleteItem("CatM13Item2");
            }
            else if (Window_Bag.IsSelect("CatM13Item3"))
            {
                PutObject[1].SetActive(true);
                m_Key[0] = 4;
                Window_Bag.DeleteItem("CatM13Item3");
            }
            else if (Window_Bag.IsSelect("CatM13Item4"))
            {
                PutObject[2].SetActive(true);
                m_Key[0] = 6;
                Window_Bag.DeleteItem("CatM13Item4");
            }
            else if (Window_Bag.IsSelect("CatM13Item5"))
            {
                PutObject[3].SetActive(true);
                m_Key[0] = 5;
                Window_Bag.DeleteItem("CatM13Item5");
            }
            else if (Window_Bag.IsSelect("CatM13Item6"))
            {
                PutObject[4].SetActive(true);
                m_Key[0] = 8;
                Window_Bag.DeleteItem("CatM13Item6");
            }
            else if (Window_Bag.IsSelect("CatM13Item7"))
            {
                PutObject[5].SetActive(true);
                m_Key[0] = 9;
                Window_Bag.DeleteItem("CatM13Item7");
            }
        }
        // Slot 1 uses the same item-to-code table as slot 0, with objects from Put1Object.
        if (index == 1)
        {
            if (Window_Bag.IsSelect("CatM13Item2"))
            {
                Put1Object[0].SetActive(true);
                m_Key[1] = 2;
                Window_Bag.DeleteItem("CatM13Item2");
            }
            else if (Window_Bag.IsSelect("CatM13Item3"))
            {

                Put1Object[1].SetActive(true);
                m_Key[1] = 4;
                Window_Bag.DeleteItem("CatM13Item3");
            }
            else if (Window_Bag.IsSelect("CatM13Item4"))
            {

                Put1Object[2].SetActive(true);
                m_Key[1] = 6;
                Window_Bag.DeleteItem("CatM13Item4");
            }
            else if (Window_Bag.IsSelect("CatM13Item5"))
            {

                Put1Object[3].SetActive(true);
                m_Key[1] = 5;
                Window_Bag.DeleteItem("CatM13Item5");
            }
            else if (Window_Bag.IsSelect("CatM13Item6"))
            {

                Put1Object[4].SetActive(true);
                m_Key[1] = 8;
                Window_Bag.DeleteItem("CatM13Item6");
            }
            else if (Window_Bag.IsSelect("CatM13Item7"))
            {

                Put1Object[5].SetActive(true);
                m_Key[1] = 9;
                Window_Bag.DeleteItem("CatM13Item7");
            }
        }
        // Slot 2, with objects from Put2Object. Example: with CatM13Item4 selected, Put2Object[2]
        // is shown, m_Key[2] becomes 6 and the item leaves the bag.
        if (index == 2)
        {
            if (Window_Bag.IsSelect("CatM13Item2"))
            {
                Put2Object[0].SetActive(true);
                m_Key[2] = 2;
                Window_Bag.DeleteItem("CatM13Item2");
            }
            else if (Window_Bag.IsSelect("CatM13Item3"))
            {

                Put2Object[1].SetActive(true);
                m_Key[2] = 4;
                Window_Bag.DeleteItem("CatM13Item3");
            }
            else if (Window_Bag.IsSelect("CatM13Item4"))
            {

                Put2Object[2].SetActive(true);
                m_Key[2] = 6;
                Window_Bag.DeleteItem("CatM13Item4");
            }
            else if (Window_Bag.IsSelect("CatM13Item5"))
            {

                Put2Object[3].SetActive(true);
                m_Key[2] = 5;
                Window_Bag.DeleteItem("CatM13Item5");
            }
            else if (Window_Bag.IsSelect("CatM13Item6"))
            {

                Put2Object[4].SetActive(true);
                m_Key[2] = 8;
                Window_Bag.DeleteItem("CatM13Item6");
            }
            else if (Window_Bag.IsSelect("CatM13Item7"))
            {

                Put2Object[5].SetActive(true);
                m_Key[2] = 9;
                Window_Bag.DeleteItem("CatM13Item7");
            }
        }
        // Slot 3, with objects from Put3Object and the same codes.
        if (index == 3)
        {
            if (Window_Bag.IsSelect("CatM13Item2"))
            {
                Put3Object[0].SetActive(true);
                m_Key[3] = 2;
                Window_Bag.DeleteItem("CatM13Item2");
            }
            else if (Window_Bag.IsSelect("CatM13Item3"))
            {

                Put3Object[1].SetActive(true);
                m_Key[3] = 4;
                Window_Bag.DeleteItem("CatM13Item3");
            }
            else if (Window_Bag.IsSelect("CatM13Item4"))
            {

                Put3Object[2].SetActive(true);
                m_Key[3] = 6;
                Window_Bag.DeleteItem("CatM13Item4");
            }
            else if (Window_Bag.IsSelect("CatM13Item5"))
            {

                Put3Object[3].SetActive(true);
                m_Key[3] = 5;
                Window_Bag.DeleteItem("CatM13Item5");
            }
            else if (Window_Bag.IsSelect("CatM13Item6"))
            {

                Put3Object[4].SetActive(true);
                m_Key[3] = 8;
                Window_Bag.DeleteItem("CatM13Item6");
            }
            else if (Window_Bag.IsSelect("CatM13Item7"))
            {

                Put3Object[5].SetActive(true);
                m_Key[3] = 9;
                Window_Bag.DeleteItem("CatM13Item7");
            }
        }
        // Slot 4, with objects from Put4Object and the same codes.
        if (index == 4)
        {
            if (Window_Bag.IsSelect("CatM13Item2"))
            {
                Put4Object[0].SetActive(true);
                m_Key[4] = 2;
                Window_Bag.DeleteItem("CatM13Item2");
            }
            else if (Window_Bag.IsSelect("CatM13Item3"))
            {

                Put4Object[1].SetActive(true);
                m_Key[4] = 4;
                Window_Bag.DeleteItem("CatM13Item3");
            }
            else if (Window_Bag.IsSelect("CatM13Item4"))
            {

                Put4Object[2].SetActive(true);
                m_Key[4] = 6;
                Window_Bag.DeleteItem("CatM13Item4");
            }
            else if (Window_Bag.IsSelect("CatM13Item5"))
            {

                Put4Object[3].SetActive(true);
                m_Key[4] = 5;
                Window_Bag.DeleteItem("CatM13Item5");
            }
            else if (Window_Bag.IsSelect("CatM13Item6"))
            {

                Put4Object[4].SetActive(true);
                m_Key[4] = 8;
                Window_Bag.DeleteItem("CatM13Item6");
            }
            else if (Window_Bag.IsSelect("CatM13Item7"))
            {

                Put4Object[5].SetActive(true);
                m_Key[4] = 9;
                Window_Bag.DeleteItem("CatM13Item7");
            }
        }
        // Slot 5, with objects from Put5Object. An index outside 0 to 5 never gets here, because
        // the m_Key lookup at the top throws IndexOutOfRangeException first.
        if (index == 5)
        {
            if (Window_Bag.IsSelect("CatM13Item2"))
            {
                Put5Object[0].SetActive(true);
                m_Key[5] = 2;
                Window_Bag.DeleteItem("CatM13Item2");
            }
            else if (Window_Bag.IsSelect("CatM13Item3"))
            {

                Put5Object[1].SetActive(true);
                m_Key[5] = 4;
                Window_Bag.DeleteItem("CatM13Item3");
            }
            else if (Window_Bag.IsSelect("CatM13Item4"))
            {

                Put5Object[2].SetActive(true);
                m_Key[5] = 6;
                Window_Bag.DeleteItem("CatM13Item4");
            }
            else if (Window_Bag.IsSelect("CatM13Item5"))
            {

                Put5Object[3].SetActive(true);
                m_Key[5] = 5;
                Window_Bag.DeleteItem("CatM13Item5");
            }
            else if (Window_Bag.IsSelect("CatM13Item6"))
            {

                Put5Object[4].SetActive(true);
                m_Key[5] = 8;
                Window_Bag.DeleteItem("CatM13Item6");
            }
            else if (Window_Bag.IsSelect("CatM13Item7"))
            {

                Put5Object[5].SetActive(true);
                m_Key[5] = 9;
                Window_Bag.DeleteItem("CatM13Item7");
            }
        }


        // Runs even when nothing was placed. Example: m_TrueKey {2,4} opens once m_Key[0] is 2 and
        // m_Key[1] is 4, whatever slots 2 to 5 hold.
        for (int c = 0; c < m_TrueKey.Length; c++)
        {
            if (m_Key[c] != m_TrueKey[c])
                return;
        }

        LockOpen();
    }

    /// <summary>
    /// Clears only the recorded code, and number must be 0 to 5. Objects already shown for the slot
    /// stay active, and the item removed from the bag is not returned here.
    /// </summary>
    public void KeyToZero(int number)
    {
        m_Key[number] = 0;
    }
}
