/*
 * Runs mission 13 as a timed scene. An intro text and its mask fade out while the bag is disabled.
 * Clicking the girl with CatM13Item1 selected then starts a first feeding, and a later bowl click
 * plays the cat eating and drops the wood. SecondEat starts a second feeding, and isSecondEat
 * holds its phase: a bowl click fails during the wait and succeeds after the bell, which shows
 * GetM13Item2. PutItemOK and the tip methods show later steps and set one-time progress flags.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission13 : MissionBase
{
    public Image ChatWood;
    public Image ChatBoard;
    public Image girlLeftHands;
    public Image girlPutFood;
    public Image girlClickBell;
    public Image FailLine;
    public Image FailExpression;
    public Image Expression;
    public GameObject girlLostWood;
    public GameObject girlRightHands;
    public GameObject girlRightHandsWood;
    public Image CatFood;
    public Image BellSound;
    public GameObject LostWood;
    public GameObject Cat;
    public GameObject CatEat;
    public GameObject CatRun;
    public GameObject BtnClickWood;
    public GameObject GetM13Item2;
    /// <summary>
    /// Set once the first feeding's bell finishes, and cleared by the bowl click that uses it.
    /// </summary>
    bool isGrilPutFood = false;
    /// <summary>
    /// Phase of the second feeding: 0 idle, 1 waiting (a bowl click fails), 2 bell rung (a bowl
    /// click succeeds).
    /// </summary>
    int isSecondEat = 0;
    //文字遮罩
    public Image TextMask;
    //文字
    public Text TextYear;
    public GameObject M13PutBoard;

    public GameObject BlackMask1;
    bool isPlayCatSound = false;


    void Start()
    {
        // The bag stays disabled until both fades end: 3 s for the text and then 5 s for the mask,
        // about 8 s in all.
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        Bag.BagSettingFalse();
        Bag.Btn_CloseBtnTip();
        TextYear.text = LanguageManager.Instance.GetText("174");
        TextYear.DOFade(0, 3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            TextMask.DOFade(0, 5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Lets clicks pass through the mask once it is invisible.
                TextMask.raycastTarget = false;
                Bag.BagSettingTrue();
                Bag.Btn_OpenBtnTip();
            });
        });
    }

    public void Btn_Gril()
    {
        Window_Bag Window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (Window_Bag.IsSelect("CatM13Item1"))
        {
            girlLeftHands.enabled = false;
            girlPutFood.enabled = true;
            CatFood.enabled = true;
            // Food shows at once, the bell image after 1 s, then the bell sound with a 1 s yoyo
            // fade; only after that does the bowl respond.
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                girlPutFood.enabled = false;
                girlClickBell.enabled = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_clickBell);
                BellSound.DOFade(1,0.5f).SetLoops(2, LoopType.Yoyo).OnComplete(()=>
                {
                    girlClickBell.enabled = false;
                    girlLeftHands.enabled = true;
                    isGrilPutFood = true;
                });
            });
            // The item is removed at once, before the delayed steps run.
            Window_Bag.DeleteItem("CatM13Item1");
            if (!GameDataManager.GetOperation("UseCatM13Item1"))
            {
                GameDataManager.SetOperation("UseCatM13Item1");
            }
        }
    }
    public void Btn_CatFoodBowl()
    {

        // First meal: the cat eats for 1 s, the girl drops the wood at 1.5 s, and the wood lies on
        // the ground from 2.5 s.
        if (isGrilPutFood)
        {
            if (!GameDataManager.GetOperation("M13CatEatFirst"))
            {
                GameDataManager.SetOperation("M13CatEatFirst");
            }
            Cat.SetActive(false);
            CatEat.SetActive(true);
            isGrilPutFood = false;
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Cat.SetActive(true);
                CatFood.enabled = false;
                CatEat.SetActive(false);
            });
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                girlLostWood.SetActive(true);
            });
            CoroutineManager.Instance.DelayStart(2.5f, () =>
            {
                girlLostWood.SetActive(false);
                LostWood.SetActive(true);
            });
        }
        // This check does not depend on the first-meal branch above; with no second feeding
        // started, the method returns here.
        if (isSecondEat == 0)
        {
            return;
        }
        // A click before the bell sets the failure look and sound, then shows fail result 19 after
        // 2 s and saves M13Disappoint once.
        if (isSecondEat == 1) 
 
        {
            isSecondEat = 0;
            girlLeftHands.enabled = true;
            girlRightHands.SetActive(true);
            girlPutFood.gameObject.SetActive(false);
            girlClickBell.gameObject.SetActive(false);
            Expression.enabled = false;
            FailExpression.enabled = true;
            FailLine.enabled = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_M7M13Fail);
            CoroutineManager.Instance.DelayStart(2f, () => {
                Window_Result.Fail(19);
                //猫失望了标记
                if (!GameDataManager.GetSetttingData("M13Disappoint", false))
                {
                    GameDataManager.SaveSetting("M13Disappoint", "1");
                }
            });
           
        }

        else if (isSecondEat == 2)
        {
            // A click after the bell plays the same eating animation, swaps the wood for the
            // board, and shows GetM13Item2 at 2.5 s.
            if (!GameDataManager.GetOperation("M13CatEatSecond"))
            {
                GameDataManager.SetOperation("M13CatEatSecond");
            }
            isSecondEat = 0;
            Cat.SetActive(false);
            CatEat.SetActive(true);
            isGrilPutFood = false;
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Cat.SetActive(true);
                CatFood.enabled = false;
                CatEat.SetActive(false);
            });
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                ChatWood.DOFade(0,1f);
                ChatBoard.DOFade(1, 1f);
                girlRightHandsWood.SetActive(true);
            });
            CoroutineManager.Instance.DelayStart(2.5f, () =>
            {
                girlRightHandsWood.SetActive(false);
                GetM13Item2.SetActive(true);
            });
        }
    }
    /// <summary>
    /// Swaps the cat for its running object and records M13CatPickWood once.
    /// </summary>
    public void Btn_ClickWood() {
        BtnClickWood.SetActive(true);
        Cat.SetActive(false);
        CatEat.SetActive(false);
        CatRun.SetActive(true);
        if (!GameDataManager.GetOperation("M13CatPickWood"))
        {
            GameDataManager.SetOperation("M13CatPickWood");
        }
    }

    /// <summary>
    /// Timeline from the call: food at 0 s, bell image at 1 s, phase 1 at 2 s, bell sound at 7 s,
    /// and phase 2 about 1 s later when the fade ends. Example: a bowl click at 4 s fails, one at 9
    /// s succeeds, and one before 2 s does nothing here.
    /// </summary>
    public void SecondEat()
    {
        girlLeftHands.enabled = false;
        girlPutFood.enabled = true;
        CatFood.enabled = true;
        CoroutineManager.Instance.DelayStart(1, () =>
        {
            girlPutFood.enabled = false;
            girlClickBell.enabled = true;

        });

        CoroutineManager.Instance.DelayStart(2, () =>
        {
            girlPutFood.enabled = false;
            girlClickBell.enabled = true;
            isSecondEat = 1;//计算时间，超过五秒点击饭盒为fail
        });

        CoroutineManager.Instance.DelayStart(7, () =>
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_clickBell);
            //声音遮罩
            BellSound.DOFade(1, 0.5f).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
                isSecondEat = 2;
                girlClickBell.enabled = false;
                girlLeftHands.enabled = true;
            });
        });
    }

    public void PutItemOK()
    {
        M13PutBoard.SetActive(true);
        // The black mask appears 8 s after the board is shown.
        CoroutineManager.Instance.DelayStart(8, () =>
         {
             BlackMask1.SetActive(true);
         });
    }

    public void SaveM13Tip6()
    {
        if (!GameDataManager.GetOperation("M13PickAllItem"))
        {
            GameDataManager.SetOperation("M13PickAllItem");
        }
    }
    public void SaveM13Tip7()
    {
        if (!GameDataManager.GetOperation("M13Ground"))
        {
            GameDataManager.SetOperation("M13Ground");
        }
    }

    public void PlayCatSound()
    {
        // Ignores further calls for 1.5 s after each play.
        if (!isPlayCatSound)
        {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                isPlayCatSound = false;
            });
        }
    }

    public void PlayPhone()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_Phone);
    }

}
