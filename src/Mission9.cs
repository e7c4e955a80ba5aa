/*
 * Drives the clickable pieces of mission 9 according to the item selected in Window_Bag. Using
 * CatM9Item2 and CatM9Item6 on the tiger, in either order, raises complete to 2, which fades Chat
 * and reveals Eat; each of those uses also gives back CatM9Item1. Clicking the snake with
 * CatM9Item3 removes it. Clicking it with anything else plays its animation, blocks input and
 * opens the failure result after one second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission9 : MissionBase
{
    public Image[] m_Images;
    public GameObject ChatOintment;
    public GameObject ChatWater;
    public GameObject Chat;
    public GameObject Eat;

    public GameObject Snake;

    public Image SnakeMask;

    public RectTransform Leaf;

    /// <summary>
    /// Counts how many of the two tiger items have been used; at 2 or more, the mission moves on to
    /// the eating step.
    /// </summary>
    int complete = 0;

    bool isPlayCatSound = false;

    public void Btn_Tiger()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag.IsSelect("CatM9Item2"))
        {
            if (!GameDataManager.GetOperation("UseCatM9Item2"))
            {
                GameDataManager.SetOperation("UseCatM9Item2");
            }
            bag.DeleteItem("CatM9Item2");
            ChatWater.SetActive(false);
            bag.GetItem(GameDataManager.GetItemInfo("CatM9Item1"), false);
            complete++;
            if (complete >= 2)
            {
                Chat.GetComponent<Image>().DOFade(0, 1f);
                Eat.SetActive(true);
            }
        }
        else if (bag.IsSelect("CatM9Item6"))
        {
            if (!GameDataManager.GetOperation("UseCatM9Item6"))
            {
                GameDataManager.SetOperation("UseCatM9Item6");
            }
            bag.DeleteItem("CatM9Item6");
            m_Images[0].DOFade(1, 1f);
            ChatOintment.SetActive(false);
            bag.GetItem(GameDataManager.GetItemInfo("CatM9Item1"), false);
            complete++;
            if (complete >= 2)
            {
                Chat.GetComponent<Image>().DOFade(0, 1f);
                Eat.SetActive(true);
            }
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_M9ClickTiger);
        }
    }
    public void Btn_Snake()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag.IsSelect("CatM9Item3"))
        {
            bag.DeleteItem("CatM9Item3");
            if (!GameDataManager.GetOperation("UseCatM9Item3"))
            {
                GameDataManager.SetOperation("UseCatM9Item3");
            }
            Snake.SetActive(false);
        }
        else
        {
            PlaySnakeSound();
            // Turning on raycasting for SnakeMask and the loading background lets them take
            // further clicks while the one-second delay runs.
            SnakeMask.raycastTarget = true;
            Snake.GetComponent<PlayFrameBySprites>().Play();
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            CoroutineManager.Instance.DelayStart(1, () =>
            {
                Window_Result.Fail(12);
                // M9Snake is saved only when it is not already set.
                if (!GameDataManager.GetSetttingData("M9Snake", false))
                {
                    GameDataManager.SaveSetting("M9Snake", "1");
                }
            });
        }

    }
    public void Btn_Leaf()
    {
        // DOComplete first snaps any running wobble to its end, so repeated clicks do not stack
        // tweens. The leaf then turns to -10 degrees on z and, with two yoyo loops, back again
        // over 1 second.
        Leaf.DOComplete();
        Leaf.DOLocalRotate(new Vector3(0, 0, -10), 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
    }
    public void SaveM9Tip11()
    {
        // Blocks input through the loading background and records the M9Eat operation once.
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        if (!GameDataManager.GetOperation("M9Eat"))
        {
            GameDataManager.SetOperation("M9Eat");
        }
    }

    public void PlayCatSound()
    {
        // isPlayCatSound keeps the cat sound from replaying until 1.5 seconds after it last
        // started.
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

    public void PlaySnakeSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_clickSnake);
    }

}
