/*
 * Settings window that shows the current language name and toggles sound and language, storing
 * each choice in GameDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class Window_Setting : WindowBase
{
    public Image m_Sound; //声音图标
    public Text m_LanguageText;

    public Sprite[] m_SoundSprites;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_LanguageText.text = LanguageManager.Instance.GetText("10000");
        // Sprite 1 stands for sound off and sprite 0 for sound on, matching Btn_SoundClick.
        if (!GameDataManager.IsOpenSound)
        {
            m_Sound.sprite = m_SoundSprites[1];
        }
        else
        {
            m_Sound.sprite = m_SoundSprites[0];
        }
    }

    /// <summary>
    /// 点击音乐图标开关音乐
    /// </summary>
    public void Btn_SoundClick()
    {
        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_Sound.sprite = m_SoundSprites[1];
            SoundManager.Instance.StopSound();
        }
        else
        {
            // Turning sound back on calls StartSound, then plays the click effect and the normal
            // background music.
            GameDataManager.IsOpenSound = true;
            m_Sound.sprite = m_SoundSprites[0];
            SoundManager.Instance.StartSound();
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
        }
    }

    /// <summary>
    /// 点击切换语言
    /// </summary>
    public void Btn_LanguageClick()
    {
        // Cycles through 1 to 7: language 3 becomes 4, while 7 becomes 8 % 8 = 0 and is clamped to
        // 1, so 0 is never chosen here.
        GameDataManager.Language = Mathf.Clamp((GameDataManager.Language + 1) % 8, 1, 7);


        // Updates the start window's title first; the label here is read after RefreshTexts, so it
        // shows the new language.
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).Btn_SetTitle(GameDataManager.Language);
        LanguageManager.Instance.RefreshTexts();
        m_LanguageText.text = LanguageManager.Instance.GetText("10000"); //当前语言  
    }
}
