/*
 * Extends MissionBase with PlayGun, which plays the shared shot sound effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Mission11 : MissionBase
{
    public void PlayGun()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
    }
}
