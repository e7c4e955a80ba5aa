/*
 * While open, plays the rock music instead of the normal track, unless the M6ClickNumber operation
 * has been recorded.
 */
using UnityEngine;

public class PopRoom : PopBase
{
    void OnEnable()
    {
        if (!GameDataManager.GetOperation("M6ClickNumber"))
        {
            SoundManager.Instance.PlayBGM(SoundName.bgm_M5Rock);
        }
    }
    void OnDisable()
    {
        if (!GameDataManager.GetOperation("M6ClickNumber"))
        {
            SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
        }
    }
}
