/*
 * Button handlers for a puzzle scene with the cat. Most check the item currently selected in the
 * bag; with the right one they consume it, record a Use operation flag the first time, and swap
 * scene objects to open the next step. A wrong click on the swamp, or any click on the electric
 * hazard, blocks input and shows a numbered fail result after a delay. Some handlers grant items
 * that Start in M10Attack turns into skills.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission10 : MissionBase
{
    public GameObject CatSwamp;
    public GameObject BtnSwamp;
    public GameObject CatStand;
    public GameObject BtnBoard;
    public GameObject CatPickBranches;
    public GameObject CatPickVines;
    public GameObject CatGetFish;
    public GameObject CatFish;
    public GameObject CatElectric;
    public GameObject CatPackage;
    public GameObject BtnCatElectric;
    public GameObject GetCatM10Item9;
    public Image balloon;

    bool putInsect = false;
    int stone;
    bool isPlayCatSound;
    /// <summary>
    /// Only CatM10Item3 makes the swamp safe, replacing the swamp button with the board and
    /// electric buttons. Any other click drops the cat in and, after 4 s, shows fail result 13 and
    /// writes the M10Drop setting if it is absent.
    /// </summary>
    public void Btn_Swamp()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (Bag.IsSelect("CatM10Item3"))
        {
            if (!GameDataManager.GetOperation("UseCatM10Item3"))
            {
                GameDataManager.SetOperation("UseCatM10Item3");
            }
            Bag.DeleteItem("CatM10Item3");
            balloon.raycastTarget = true;
            BtnSwamp.SetActive(false);
            BtnBoard.SetActive(true);
            BtnCatElectric.SetActive(true);
        }
        else
        {
            CatSwamp.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.effect_M3M10Water);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            CoroutineManager.Instance.DelayStart(4f, () =>
            {
                Window_Result.Fail(13);
                if (!GameDataManager.GetSetttingData("M10Drop", false))
                {
                    GameDataManager.SaveSetting("M10Drop", "1");
                }
            });
        }
    }

    public void Btn_CatStand()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (Bag.IsSelect("CatM10Item1"))
        {
            if (!GameDataManager.GetOperation("UseCatM10Item1"))
            {
                GameDataManager.SetOperation("UseCatM10Item1");
            }
            Bag.DeleteItem("CatM10Item1");
            CatStand.SetActive(false);
            CatPickBranches.SetActive(true);
            // Also hides BtnCatElectric, which Btn_Swamp had shown.
            BtnCatElectric.SetActive(false);
        }
    }

    /// <summary>
    /// These steps must happen in order. CatM10Item2 first sets putInsect, and only then does
    /// CatM10Item7 finish the step by disabling the branch button and showing the fish and the
    /// CatM10Item9 pickup. putInsect is never reset, so Item2 works here only once.
    /// </summary>
    public void Btn_CatPick()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if(Bag.IsSelect("CatM10Item2")&&!putInsect)
        {
            if (!GameDataManager.GetOperation("UseCatM10Item2"))
            {
                GameDataManager.SetOperation("UseCatM10Item2");
            }
            Bag.DeleteItem("CatM10Item2");
            CatPickVines.SetActive(true);
            putInsect = true;
        }
        else if(Bag.IsSelect("CatM10Item7") &&putInsect)
        {
            if (!GameDataManager.GetOperation("UseCatM10Item7"))
            {
                GameDataManager.SetOperation("UseCatM10Item7");
            }
            Bag.DeleteItem("CatM10Item7");
            CatPickBranches.GetComponent<Button>().enabled = false;
            CatGetFish.SetActive(true);
            GetCatM10Item9.SetActive(true);
            CatPickVines.SetActive(false);
            CatFish.SetActive(false);

        }
    }

    public void Btn_CatPackage()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if(Bag.IsSelect("CatM10Item5"))
        {
            if (!GameDataManager.GetOperation("UseCatM10Item5"))
            {
                GameDataManager.SetOperation("UseCatM10Item5");
            }
            Bag.DeleteItem("CatM10Item5");
            CatPackage.SetActive(false);
            // Grants CatM10Item6 without a floating notice; in M10Attack this item enables skill
            // 5.
            Bag.GetItem(GameDataManager.GetItemInfo("CatM10Item6"),Floating:false);
        }
    }

    /// <summary>
    /// Always fails: it shows the shock, blocks input and, after 2 s, shows fail result 14 and
    /// writes the M10Eletic setting if it is absent.
    /// </summary>
    public void Btn_CatElectric()
    {
        CatElectric.SetActive(true);
        CatStand.SetActive(false);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        SoundManager.Instance.PlayEffect(SoundName.effect_M10eletricity);
        CoroutineManager.Instance.DelayStart(2f, () =>
        {
            Window_Result.Fail(14);
            if (!GameDataManager.GetSetttingData("M10Eletic", false))
            {
                GameDataManager.SaveSetting("M10Eletic", "1");
            }
        });
    }

    /// <summary>
    /// Counts calls in stone. From the second call on, each call removes two CatM10Item4 and grants
    /// CatM10Item11, the item that enables skill 4 in M10Attack.
    /// </summary>
    public void Btn_GetCatM10Item11()
    {
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        stone++;
        if(stone>=2)
        {
            Bag.DeleteItem("CatM10Item4");
            Bag.DeleteItem("CatM10Item4");
            Bag.GetItem(GameDataManager.GetItemInfo("CatM10Item11"), Floating: false);
        }

    }

    /// <summary>
    /// Each SaveM10Tip method records one operation flag, writing it only when it is not yet set.
    /// </summary>
    public void SaveM10Tip1()
    {
        if(!GameDataManager.GetOperation("GetM10Panel1Item"))
        {
            GameDataManager.SetOperation("GetM10Panel1Item");
        }
    }
    public void SaveM10Tip2()
    {
        if (!GameDataManager.GetOperation("GetM10Panel2Item"))
        {
            GameDataManager.SetOperation("GetM10Panel2Item");
        }
    }

    public void SaveM10Tip3()
    {
        if (!GameDataManager.GetOperation("GetM10TreeItem"))
        {
            GameDataManager.SetOperation("GetM10TreeItem");
        }
    }

    public void SaveM10Tip11()
    {
        if (!GameDataManager.GetOperation("M10AttackOpen"))
        {
            GameDataManager.SetOperation("M10AttackOpen");
        }
    }

    /// <summary>
    /// Debounces the cat click sound: after one plays, further calls are ignored for 1.5 s.
    /// </summary>
    public void PlayCatSound()
    {
        if(!isPlayCatSound)
        {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                isPlayCatSound = false;
            });
        }

    }






}
