/*
 * Controls an ending animation screen. On start it hides the bag window and lets clicks pass
 * through the loading background. Its methods pause and resume the Animator, toggle the Next and
 * Skip images, play two sound effects and go back through Window_Result.PallAll.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class M16EndAnim : MonoBehaviour
{
    public Image Next;
    public Image Skip;

    private void Start()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        bag.gameObject.SetActive(false);
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    public void Back()
    {
        Window_Result.PallAll();
    }

    public void AnimPlay()
    {
        // StopPlayback leaves the playback mode that AnimPause entered, so the Animator updates
        // normally again.
        gameObject.GetComponent<Animator>().StopPlayback();
        Next.enabled = false;
        Skip.enabled = false;
    }

    public void AnimPause()
    {
        gameObject.GetComponent<Animator>().StartPlayback();
        Skip.enabled = true;
    }

    public void PlayGunSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
    }

    public void PlaySkillSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M10Skills);
    }
}
