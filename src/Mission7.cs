/*
 * Handles the item-placing steps of the mission through the bag window. Start puts CatM7Item1 into
 * the bag. Btn_PutUSB uses up whichever of the first two items is selected, and counts placements
 * in putItem. Btn_PutPic checks the selected picture: CatM7Item4 wins after 1.5 seconds, and items
 * 3, 5 or 6 fail after 1.5 seconds. With no picture selected, a hint image pulses.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission7 : MissionBase
{
    public Image[] m_Images;
    public GameObject[] m_objects;
    private int putItem;

    private void Start()
    {
        var window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        window.GetItem(GameDataManager.GetItemInfo("CatM7Item1"), false);
    }

    public void Btn_PutUSB()
    {
        var window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Only the first selected match is used on each press. Each placement uses up the item and
        // adds one to putItem.
        if (window.IsSelect("CatM7Item1"))
        {
            m_Images[0].enabled = true;
            m_Images[1].enabled = true;
            m_objects[0].SetActive(true);
            m_objects[1].SetActive(true);
            window.DeleteItem("CatM7Item1");
            putItem++;
        }
        else if (window.IsSelect("CatM7Item2"))
        {
            m_Images[2].enabled = true;
            m_Images[3].enabled = true;
            m_objects[2].SetActive(true);
            window.DeleteItem("CatM7Item2");
            putItem++;
        }

        // Once two placements have been counted, the PutM7AllItem flag is set, only if it is not
        // already there.
        if (putItem >= 2 && !GameDataManager.GetOperation("PutM7AllItem"))
        {
            GameDataManager.SetOperation("PutM7AllItem");
        }
    }
    public void Btn_PutPic()
    {
        var window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (window.IsSelect("CatM7Item4"))
        {
            window.DeleteItem("CatM7Item4");
            if (!GameDataManager.GetOperation("GiveTruePic"))
            {
                GameDataManager.SetOperation("GiveTruePic");
            }
            // Raycasting is turned on for the shared loading background before the outcome plays.
            // Swapping object 3 for object 4 here, or for object 5 in the wrong branch, shows
            // which outcome was picked.
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_objects[3].SetActive(false);
            m_objects[4].SetActive(true);
            Success(1.5f);
        }
        else if (window.IsSelect("CatM7Item3") || window.IsSelect("CatM7Item5") || window.IsSelect("CatM7Item6"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_objects[3].SetActive(false);
            m_objects[5].SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_M7M13Fail);
            CoroutineManager.Instance.DelayStart(1.5f, delegate {
                Window_Result.Fail(8);
                if (!GameDataManager.GetSetttingData("M7WrongPic", false)) {
                    GameDataManager.SaveSetting("M7WrongPic", "1");
                }
            });

        }
        else
        {
            // Finishing any earlier fade first keeps repeated taps from stacking. The new tween
            // fades image 4 to full opacity and back, taking two seconds in total.
            m_Images[4].DOComplete();
            m_Images[4].DOFade(1f, 1f).SetLoops(2, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Each of these two helpers records its flag only if it is missing.
    /// </summary>
    public void SaveM7Tip2() {
        if (!GameDataManager.GetOperation("OpenM7Shop"))
        {
            GameDataManager.SetOperation("OpenM7Shop");
        }
    }

    public void SaveM7Tip6() {
        if (!GameDataManager.GetOperation("OpenM7AD"))
        {
            GameDataManager.SetOperation("OpenM7AD");
        }
    }
}
