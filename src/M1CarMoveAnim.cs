/*
 * Public hooks for the car animation. AnimEnd relays to m_AnimEndCall if set, PlayCarStart plays
 * the start sound, and BoxHasDown stops the loading background catching raycasts.
 */
using UnityEngine;

public class M1CarMoveAnim : AnimBase
{
    public void AnimEnd()
    {
        if (m_AnimEndCall != null)
        {

            m_AnimEndCall();
        }
    }

    public void PlayCarStart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_CarStart);
    }

    public void BoxHasDown()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

}
