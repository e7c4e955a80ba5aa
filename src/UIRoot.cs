using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI root prefab: windows sit under it, missions under m_MissionPanel, pops under m_PopPanel.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance { get; private set; }

    public Canvas m_Canvas;
    public RectTransform m_MissionPanel;
    public RectTransform m_PopPanel;
    //弹窗背景
    public Image m_PopBG;
    //加载遮罩，raycastTarget为true时挡住点击
    public Image m_LoadingBg;
    //黑屏
    public Image m_Black;
    //顶部提示
    public Text m_TopText;
    public Text m_GoldText;

    public RectTransform m_PopBGTrans { get { return m_PopBG.rectTransform; } }

    public void Init()
    {
        Instance = this;
        m_Black.gameObject.SetActive(false);
        m_TopText.gameObject.SetActive(false);
        HidePops();
        CloseLoading();
        RefreshGold();
    }

    /// <summary>
    /// Fades the black cover in, then calls FinishCallBack; Immediately skips the fade.
    /// </summary>
    public void ShowBlack(bool Immediately, Action FinishCallBack)
    {
        m_Black.gameObject.SetActive(true);
        m_Black.raycastTarget = true;
        if (Immediately)
        {
            m_Black.color = Color.black;
            FinishCallBack();
            return;
        }
        m_Black.DOFade(1, 0.3f).OnComplete(() => { FinishCallBack(); });
    }

    public void HideBlack(bool Immediately)
    {
        if (Immediately)
        {
            m_Black.gameObject.SetActive(false);
            return;
        }
        m_Black.DOFade(0, 0.3f).OnComplete(() => { m_Black.gameObject.SetActive(false); });
    }

    public void ShowPops(bool ShowBG)
    {
        m_PopBG.gameObject.SetActive(true);
        m_PopBG.enabled = ShowBG;
    }

    public void HidePops()
    {
        m_PopBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the text of that id at the top for two seconds.
    /// </summary>
    public void ShowTop(string TextID)
    {
        ShowFloatingText(LanguageManager.Instance.GetText(TextID));
    }

    public void ShowFloatingText(string Text)
    {
        m_TopText.text = Text;
        m_TopText.gameObject.SetActive(true);
        CoroutineManager.Instance.DelayStart(2f, () =>
        {
            if (m_TopText.text == Text) m_TopText.gameObject.SetActive(false);
        });
    }

    public void RefreshGold()
    {
        m_GoldText.text = GameDataManager.Gold.ToString();
    }

    public void CloseLoading()
    {
        m_LoadingBg.raycastTarget = false;
    }
}
