/*
 * Offers a skip for the LockBase on the same object. The first skip costs 3 gold and saves
 * m_LockName as a setting, so later skips open the lock for free. Update watches the lock, and
 * once it opens by any route, hides m_SkipButton and disables this component so the check stops
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComponentSkipNoGold : MonoBehaviour
{
    public GameObject m_SkipButton;
    LockBase m_Lock;
    public string m_LockName;
    public Text NeedGold;
    int Number;

    void Start()
    {
        m_Lock = GetComponent<LockBase>();
        if (!GameDataManager.GetSetttingData(m_LockName, false))
        {
            Number = 3;
            NeedGold.text = Number.ToString();
        }
        else
        {
            Number = 0;
            NeedGold.text = Number.ToString();
        }
    }
    void Update()
    {
        if (m_Lock.m_LockOpend)
        {
            enabled = false;
            m_SkipButton.SetActive(false);
        }
    }
    public void SkipClick()
    {
        if (!GameDataManager.GetSetttingData(m_LockName, false))
        {
            // The price is tested here as the literal 3; Number only feeds the label.
            if (GameDataManager.Gold >= 3)
            {
                m_Lock.LockOpen();
                GameDataManager.SaveSetting(m_LockName, "1");
                GameDataManager.Gold -= 3;
            }
            else
            {
                Window_CW window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                window.GoShop();
            }
        }
        else
        {
            m_Lock.LockOpen();
        }
    }
}
