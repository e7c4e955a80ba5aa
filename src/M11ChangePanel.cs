/*
 * Blocks input through the loading background while this object is active and releases it when the
 * object is disabled. ChangePanel swaps the start animation for the first panel, and the other two
 * methods only play a gunshot effect or the escape music.
 */
using DG.Tweening;
using UnityEngine;

public class M11ChangePanel : MonoBehaviour
{
    public GameObject Panel1;
    public GameObject StartAnim;

    private void OnEnable()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
    }
    private void OnDisable()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    public void ChangePanel()
    {
        Panel1.SetActive(true);
        StartAnim.SetActive(false);
    }

    /// <summary>
    /// Meant for animation events, as no script calls them.
    /// </summary>
    public void PlayGun()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
    }
    public void PlayEscape()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_escape);
    }

}
