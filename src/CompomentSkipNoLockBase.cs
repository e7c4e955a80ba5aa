/*
 * Lets the player skip the M10Attack challenge on the same object. The first skip costs 3 gold and
 * saves the SkipM10Attack setting, and every later skip is free and calls Victory directly. Start
 * writes the price, 3 or 0, into NeedGold.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CompomentSkipNoLockBase : MonoBehaviour
{
    M10Attack m_Lock;

    public Text NeedGold;
    int Number;
    void Start()
    {
        m_Lock = GetComponent<M10Attack>();
        if (!GameDataManager.GetSetttingData("SkipM10Attack", false))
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

    public void SkipClick()
    {
        if (!GameDataManager.GetSetttingData("SkipM10Attack", false))
        {
            // The price is checked here as the literal 3, not through Number; with too little
            // gold, Window_CW opens at its shop instead.
            if (GameDataManager.Gold >= 3)
            {
                m_Lock.Victory();
                GameDataManager.SaveSetting("SkipM10Attack", "1");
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
            m_Lock.Victory();
        }
    }
}
