/*
 * Drives a UI cat: CatRun plays its frame animation while tweening the anchored position linearly
 * to a target, then stops the frames and runs the optional callback. The other two methods swap
 * the Image sprite for one loaded from the textures asset bundle and resize the Image to that
 * sprite's native size.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Cat2 : MonoBehaviour {

    public PlayFrameBySprites m_PlayFrame;
    public RectTransform m_RectTransform;
    public Image m_Image;

    public void CatRun(Vector2 pos, float duration, System.Action endCall)
    {
       m_PlayFrame.Play();
        m_RectTransform.DOAnchorPos(pos, duration).SetEase(Ease.Linear).OnComplete(() =>
        {
            m_PlayFrame.Stop();

            if (endCall != null)
            {
                endCall();
            }
       });
    }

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
            m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "CatM2_01_0019_野猫");
            m_Image.SetNativeSize();
        }
    }
}
