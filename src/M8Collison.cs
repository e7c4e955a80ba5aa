/*
 * On the first 2D trigger entry, the isTrigger latch is set, a sound plays, Flying is swapped for
 * Electriciting, and after two seconds the mission fails with code 9.
 */
using UnityEngine;
using DG.Tweening;

public class M8Collison : MonoBehaviour
{
    public GameObject Flying;
    public GameObject Electriciting;
    public bool isTrigger;


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!isTrigger)
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            isTrigger = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_M10eletricity);
            Flying.SetActive(false);
            Electriciting.SetActive(true);
            CoroutineManager.Instance.DelayStart(2f, delegate {
                Window_Result.Fail(9);
                // The setting is saved only once.
                if (!GameDataManager.GetSetttingData("M8EngleEletic", false))
                {
                    GameDataManager.SaveSetting("M8EngleEletic", "1");
                }
           });
        }
    }
}
