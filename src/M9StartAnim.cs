/*
 * Turns the bag window's settings off and closes its button tip when the object starts; M9AnimEnd
 * turns the settings back on and reopens the tip.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class M9StartAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        bag.BagSettingFalse();
        bag.Btn_CloseBtnTip();
    }

    public void M9AnimEnd()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        bag.BagSettingTrue();
        bag.Btn_OpenBtnTip();
    }
}
