/*
 * Runs a five-slot placing puzzle. Clicking a slot while one of five bag items is selected shows
 * that item's object in the slot, stores the item's number in m_Key and removes the item from the
 * bag. After every click the stored numbers are compared with m_TrueKey, and on a full match the
 * lock opens. If the UseCatM4BagItem_9 operation is already set, the end panel and UseEvent fire
 * at once; otherwise M4PutOK is recorded so that IsPutOK can fire them later. KeyToZero frees a
 * slot for another item.
 */
using UnityEngine;
using UnityEngine.Events;

public class M4PutControl : LockBase {

    /// <summary>
    /// Each of the five arrays belongs to one slot (PutObject to slot 0, Put1Object to slot 1, and
    /// so on) and needs five entries, ordered for items 2, 3, 4, 7 and 8.
    /// </summary>
    public GameObject[] PutObject;//面包 奶酪
    public GameObject[] Put1Object;//面包 奶酪
    public GameObject[] Put2Object;//面包 奶酪
    public GameObject[] Put3Object;//面包 奶酪
    public GameObject[] Put4Object;//面包 奶酪
    /// <summary>
    /// Expected number per slot. Its length sets how many slots are checked and must not exceed
    /// m_Key's five entries.
    /// </summary>
    public int[] m_TrueKey;
    /// <summary>
    /// Number placed in each slot, with 0 meaning empty; all five start at 0.
    /// </summary>
    private int[] m_Key = new int[5];
    public GameObject Panel2;
    public UnityEvent UseEvent;


    public override void Btn_TriggerClick(int index)
    {
        // The bag's current selection decides which item, if any, a click places.
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        // A click with no matching item selected changes nothing, yet the code check below still
        // runs. An occupied slot takes nothing until KeyToZero empties it.
        if (m_Key[index] != 0) return;
        // The slot index picks the array and the m_Key entry. Items are tried in the order 2, 3,
        // 4, 7, 8 and only the first selected one is used. Example: index 2 with CatM4BagItem_7
        // selected shows Put2Object[3], sets m_Key[2] to 7 and deletes the item.
        if (index == 0) {
            if (bag.IsSelect("CatM4BagItem_2")) {
                PutObject[0].SetActive(true);
                m_Key[0] = 2;
                bag.DeleteItem("CatM4BagItem_2");
            }
            else if (bag.IsSelect("CatM4BagItem_3")) {
                PutObject[1].SetActive(true);
                m_Key[0] = 3;
                bag.DeleteItem("CatM4BagItem_3");
            }
            else if (bag.IsSelect("CatM4BagItem_4")) {
                PutObject[2].SetActive(true);
                m_Key[0] = 4;
                bag.DeleteItem("CatM4BagItem_4");
            }
            else if (bag.IsSelect("CatM4BagItem_7")) {
                PutObject[3].SetActive(true);
                m_Key[0] = 7;
                bag.DeleteItem("CatM4BagItem_7");
            }
            else if (bag.IsSelect("CatM4BagItem_8")) {
                PutObject[4].SetActive(true);
                m_Key[0] = 8;
                bag.DeleteItem("CatM4BagItem_8");
            }
        }
        else if (index == 1) {
            if (bag.IsSelect("CatM4BagItem_2")) {
                Put1Object[0].SetActive(true);
                m_Key[1] = 2;
                bag.DeleteItem("CatM4BagItem_2");
            }
            else if (bag.IsSelect("CatM4BagItem_3")) {
                Put1Object[1].SetActive(true);
                m_Key[1] = 3;
                bag.DeleteItem("CatM4BagItem_3");
            }
            else if (bag.IsSelect("CatM4BagItem_4")) {
                Put1Object[2].SetActive(true);
                m_Key[1] = 4;
                bag.DeleteItem("CatM4BagItem_4");
            }
            else if (bag.IsSelect("CatM4BagItem_7")) {
                Put1Object[3].SetActive(true);
                m_Key[1] = 7;
                bag.DeleteItem("CatM4BagItem_7");
            }
            else if (bag.IsSelect("CatM4BagItem_8")) {
                Put1Object[4].SetActive(true);
                m_Key[1] = 8;
                bag.DeleteItem("CatM4BagItem_8");
            }
        }
        else if (index == 2) {
            if (bag.IsSelect("CatM4BagItem_2")) {
                Put2Object[0].SetActive(true);
                m_Key[2] = 2;
                bag.DeleteItem("CatM4BagItem_2");
            }
            else if (bag.IsSelect("CatM4BagItem_3")) {
                Put2Object[1].SetActive(true);
                m_Key[2] = 3;
                bag.DeleteItem("CatM4BagItem_3");
            }
            else if (bag.IsSelect("CatM4BagItem_4")) {
                Put2Object[2].SetActive(true);
                m_Key[2] = 4;
                bag.DeleteItem("CatM4BagItem_4");
            }
            else if (bag.IsSelect("CatM4BagItem_7")) {
                Put2Object[3].SetActive(true);
                m_Key[2] = 7;
                bag.DeleteItem("CatM4BagItem_7");
            }
            else if (bag.IsSelect("CatM4BagItem_8")) {
                Put2Object[4].SetActive(true);
                m_Key[2] = 8;
                bag.DeleteItem("CatM4BagItem_8");
            }
        }
        else if (index == 3) {
            if (bag.IsSelect("CatM4BagItem_2")) {
                Put3Object[0].SetActive(true);
                m_Key[3] = 2;
                bag.DeleteItem("CatM4BagItem_2");
            }
            else if (bag.IsSelect("CatM4BagItem_3")) {
                Put3Object[1].SetActive(true);
                m_Key[3] = 3;
                bag.DeleteItem("CatM4BagItem_3");
            }
            else if (bag.IsSelect("CatM4BagItem_4")) {
                Put3Object[2].SetActive(true);
                m_Key[3] = 4;
                bag.DeleteItem("CatM4BagItem_4");
            }
            else if (bag.IsSelect("CatM4BagItem_7")) {
                Put3Object[3].SetActive(true);
                m_Key[3] = 7;
                bag.DeleteItem("CatM4BagItem_7");
            }
            else if (bag.IsSelect("CatM4BagItem_8")) {
                Put3Object[4].SetActive(true);
                m_Key[3] = 8;
                bag.DeleteItem("CatM4BagItem_8");
            }
        }
        else if (index == 4) {
            if (bag.IsSelect("CatM4BagItem_2")) {
                Put4Object[0].SetActive(true);
                m_Key[4] = 2;
                bag.DeleteItem("CatM4BagItem_2");
            }
            else if (bag.IsSelect("CatM4BagItem_3")) {
                Put4Object[1].SetActive(true);
                m_Key[4] = 3;
                bag.DeleteItem("CatM4BagItem_3");
            }
            else if (bag.IsSelect("CatM4BagItem_4")) {
                Put4Object[2].SetActive(true);
                m_Key[4] = 4;
                bag.DeleteItem("CatM4BagItem_4");
            }
            else if (bag.IsSelect("CatM4BagItem_7")) {
                Put4Object[3].SetActive(true);
                m_Key[4] = 7;
                bag.DeleteItem("CatM4BagItem_7");
            }
            else if (bag.IsSelect("CatM4BagItem_8")) {
                Put4Object[4].SetActive(true);
                m_Key[4] = 8;
                bag.DeleteItem("CatM4BagItem_8");
            }
        }
        // Any slot that differs, including an empty one holding 0, ends the click here. Example:
        // with m_TrueKey {2,7,3,8,4} and m_Key {2,7,3,8,0}, the loop returns at i = 4.
        for (int i = 0; i < m_TrueKey.Length; i++) {
            if (m_Key[i] != m_TrueKey[i]) {
                return;
            }
        }

        // Both branches open the lock; they differ only in whether the end panel and UseEvent
        // start now or wait for IsPutOK.
        if (GameDataManager.GetOperation("UseCatM4BagItem_9")) {
            LockOpen();
            Panel2.SetActive(true);
            GameDataManager.SetOperation("PlayM4EndAnim");
            UseEvent.Invoke();
        }
        else {
            LockOpen();
            GameDataManager.SetOperation("M4PutOK");
        }
    }

    /// <summary>
    /// Fires the end sequence only when a correct placement has already recorded M4PutOK; otherwise
    /// it does nothing.
    /// </summary>
    public void IsPutOK() {
        if (GameDataManager.GetOperation("M4PutOK")) {
            Panel2.SetActive(true);
            GameDataManager.SetOperation("PlayM4EndAnim");
            UseEvent.Invoke();
        }
    }

    /// <summary>
    /// Only clears the stored number so the slot accepts a new item. The object shown for the slot
    /// is not hidden here, and no item goes back to the bag.
    /// </summary>
    public void KeyToZero(int number) {
        m_Key[number] = 0;
    }
}
