/*
 * Controls a UI cat. CatRun plays its frame animation while tweening its anchored position
 * linearly to a target. ChangeSprite and SetStand swap its image for sprites loaded from the
 * textures asset bundle, at native size. PlayCatSound plays the click sound with a 1.5 second
 * cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Cat : MonoBehaviour
{
    public PlayFrameBySprites m_PlayFrame;
    public RectTransform m_RectTransform;
    public Image m_Image;
    private bool isPlayCatSound;
    public void CatRun(Vector2 pos, float duration, System.Action endCall)
    {
        m_PlayFrame.Play();
        // The frame animation stops only when the move tween completes. endCall is optional and
        // runs after the stop.
        m_RectTransform.DOAnchorPos(pos, duration).SetEase(Ease.Linear).OnComplete(() => { m_PlayFrame.Stop(); if (endCall != null) { endCall(); } });
    }

    public void SetPos(Vector2 pos)
    {
        m_RectTransform.anchoredPosition = pos;
    }

    //安卓里不能在外部添加物体，所以最后只得换到猫身上。（这是啥BUG啊。）
    public void ChangeSprite(string AB_SpriteName)
    {
        if (m_Image != null)
        {
            m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, AB_SpriteName);
            m_Image.SetNativeSize();
        }
    }
    public void SetStand()
    {
        if (m_Image != null)
        {
            m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "CatM2_01_0023_猫");
            m_Image.SetNativeSize();
        }
    }

    public void SetActive(bool flag)
    {
        gameObject.SetActive(flag);
    }
    public void PlayCatSound()
    {
        // The flag blocks repeats until the delayed reset 1.5 seconds later, so rapid clicks play
        // a single sound.
        if (!isPlayCatSound)
        {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, () => { isPlayCatSound = false; });
        }
    }
}
