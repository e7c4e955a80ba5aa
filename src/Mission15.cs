/*
 * Mission-level helpers: a delayed video activation, a car sound, and UILoading, which makes the
 * loading background block clicks and records the M15Success operation once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Mission15 : MissionBase
{
    public GameObject Video;

    public void PlayVideo()
    {
        CoroutineManager.Instance.DelayStart(1, () =>
        {
            Video.SetActive(true);
        });
    }

    public void UILoading()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        // Once the flag is set, SetOperation is not called again.
        if (GameDataManager.GetOperation("M15Success") == false)
        {
            GameDataManager.SetOperation("M15Success");
        }
    }


    public void PlayCarSound()
    {

        SoundManager.Instance.PlayEffect(SoundName.effect_CarStart);
    }




}
