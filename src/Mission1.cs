/*
 * Mission one blocks input with the loading background from Start until AnimEndCall releases it.
 * MoveCat waits 1.5 seconds, starts the cat's frame animation and slides it to x 500 over 3
 * seconds before reporting success. SuccCall blocks input again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Mission1 : MissionBase
{
    public PlayFrameBySprites m_FrameSpr;

    private void Start()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
    }


    public void AnimEndCall()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    public void MoveCat()
    {
        CoroutineManager.Instance.DelayStart(1.5f, () =>
        {
            
            m_FrameSpr.Play();
            RectTransform rect = m_FrameSpr.transform as RectTransform;
            rect.DOAnchorPosX(500, 3f).SetAutoKill(true).OnComplete(() => { Window_Result.Succ(); });
        });
    }
    public void SuccCall()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

    }

}
