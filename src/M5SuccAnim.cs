/*
 * Blocks input via the loading background at start; its hooks report success or play the beat
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class M5SuccAnim : MonoBehaviour
{
    void Start()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
    }

    public void DoSucc()
    {
        Window_Result.Succ();
    }

    public void PlayCatSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M2CatBeat);
    }
}
