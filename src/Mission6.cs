/*
 * Runs a placement puzzle: Btn_PutItem reads the bag's selection, shows the pair of images for
 * that item and consumes it. Items 1 to 6 each add to setNumber, and once six are counted the
 * ending plays. Item 7 does not count, but it fires UseEvents and moves the clouds. The SaveM6Tip
 * methods record operations once, and the Play methods are sound hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class Mission6 : MissionBase
{
    public Image[] m_Images;
    public PopBase pop4;
    public GameObject M6EndAnim;
    public Image BlackMask;

    public UnityEvent UseEvents;

    int setNumber = 0;

    public RectTransform[] clouds;
    private void Start()
    {
        // Each cloud moves linearly to its target over 1 s and back, looping forever (-1) until
        // item 7 pauses it.
        clouds[0].DOLocalMove(new Vector3(78, 550, 0), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        clouds[1].DOLocalMove(new Vector3(102, 450, 0), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        clouds[2].DOLocalMove(new Vector3(-68, 450, 0), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
    public void Btn_PutItem()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Only the first matching selection in this chain is handled per click.
        if (bag.IsSelect("CatM6Item1"))
        {
            m_Images[0].enabled = true;
            m_Images[1].enabled = true;
            bag.DeleteItem("CatM6Item1");
            setNumber = setNumber + 1;
        }
        else if (bag.IsSelect("CatM6Item2"))
        {
            m_Images[2].enabled = true;
            m_Images[3].enabled = true;
            bag.DeleteItem("CatM6Item2");
            setNumber = setNumber + 1;
        }
        else if (bag.IsSelect("CatM6Item3"))
        {
            m_Images[4].enabled = true;
            m_Images[5].enabled = true;
            bag.DeleteItem("CatM6Item3");
            setNumber = setNumber + 1;
        }
        else if (bag.IsSelect("CatM6Item4"))
        {
            m_Images[6].enabled = true;
            m_Images[7].enabled = true;
            bag.DeleteItem("CatM6Item4");
            setNumber = setNumber + 1;
        }
        else if (bag.IsSelect("CatM6Item5"))
        {
            m_Images[8].enabled = true;
            m_Images[9].enabled = true;
            bag.DeleteItem("CatM6Item5");
            setNumber = setNumber + 1;
        }
        else if (bag.IsSelect("CatM6Item6"))
        {
            m_Images[10].enabled = true;
            m_Images[11].enabled = true;
            bag.DeleteItem("CatM6Item6");
            setNumber = setNumber + 1;
        }
        else if (bag.IsSelect("CatM6Item7"))
        {
            m_Images[12].enabled = true;
            m_Images[13].enabled = true;
            UseEvents.Invoke();
            // Pausing the looping tweens first keeps them from fighting the new 2 s moves, which
            // are created after the pause and so still run.
            clouds[0].DOPause();
            clouds[1].DOPause();
            clouds[2].DOPause();
            clouds[0].DOLocalMove(new Vector3(215, 595, 0), 2f).SetEase(Ease.Linear);
            clouds[1].DOLocalMove(new Vector3(275, 535, 0), 2f).SetEase(Ease.Linear);
            clouds[2].DOLocalMove(new Vector3(-225, 561, 0), 2f).SetEase(Ease.Linear);
            bag.DeleteItem("CatM6Item7");
            GameDataManager.SetOperation("SetCatM6Item7");
        }
        // Checked after every call; placing items 1 to 6 in any order brings setNumber to 6 on the
        // sixth placement.
        if (setNumber >= 6)
        {
            GameDataManager.SetOperation("SetAllItem");
            m_Images[14].enabled = true;
            m_Images[15].enabled = true;
            // BlackMask and m_LoadingBg both catch raycasts, so no clicks reach the scene during
            // the ending.
            BlackMask.raycastTarget = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_M6OpenWindow);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            // After 1.5 s pop4 closes and the screen fades to black over 1.5 s. The end animation
            // then starts behind the black, and the mask fades back out over 1.5 s.
            CoroutineManager.Instance.DelayStart(1.5f, delegate ()
            {
                pop4.Btn_Close();                
                BlackMask.DOFade(1f, 1.5f).OnComplete(delegate ()
                {
                    M6EndAnim.SetActive(true);
                    BlackMask.DOFade(0f, 1.5f);
                });
            });
        }
    }

    public void SaveM6Tip1()
    {
        // The check makes repeated calls skip the write once the operation is recorded.
        if (!GameDataManager.GetOperation("OpenM6Trash"))
        {
            GameDataManager.SetOperation("OpenM6Trash");
        }
    }
    public void SaveM6Tip6()
    {
        if (!GameDataManager.GetOperation("OpenRoom2"))
        {
            GameDataManager.SetOperation("OpenRoom2");
        }
    }
    public void SaveM6Tip9()
    {
        if (!GameDataManager.GetOperation("GetAllItem"))
        {
            GameDataManager.SetOperation("GetAllItem");
        }
    }
    public void PlayCarSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_CarStart);
    }
    public void PlayWindowSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M6OpenWindow);
    }
    public void PlayNormalBGM()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
    }
}
