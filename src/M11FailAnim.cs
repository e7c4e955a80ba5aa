/*
 * Runs the failure sequence. Start resets the game time scale to 1 and blocks input. DoFail
 * restores the normal music, shows the fail result and writes the M11Attack setting once, and
 * PlayFailSound plays the failure effect.
 */
using DG.Tweening;
using UnityEngine;

public class M11FailAnim : MonoBehaviour
{
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    void Start()
    {
        GameManager.Instance.GameTimeScale(1);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
    }

    public void DoFail()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
        Window_Result.Fail(16);
        if (!GameDataManager.GetSetttingData("M11Attack", false))
        {
            GameDataManager.SaveSetting("M11Attack", "1");
        }
    }

    public void PlayFailSound()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M11TigerFail);
    }

}
