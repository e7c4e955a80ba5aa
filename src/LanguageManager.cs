/*
 * Holds the text table for one language. RefreshTexts loads the LanguageText rows from the
 * gamedatas bundle and maps each row's first column to the column chosen by the saved language
 * index, and GetText reads from that map. The index is picked from the system language on first
 * run and stored through GameDataManager.Language. GameDatas and GameData are the JSON row shapes
 * that the bag item table also uses.
 */
using System;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LanguageManager
{
    private static LanguageManager m_Instance;
    private Dictionary<string, string> m_TextDic = new Dictionary<string, string>();

    public static LanguageManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new LanguageManager();
            }

            return m_Instance;
        }
    }

    private int m_LanguageNow;

    public void Init()
    {
        RefreshTexts();
    }

    public void RefreshTexts()
    {
        if (GameDataManager.Language == -1)
        {
            // Example: a Japanese system gives 3, so every later lookup returns column 3 of each
            // row. The choice is saved, so it is not made again on later launches.
            GameDataManager.Language = GetNowLanguage();
        }

        m_LanguageNow = GameDataManager.Language;

        // Clearing first lets RefreshTexts run again after the language changes. A duplicate id in
        // the table makes Add throw.
        m_TextDic.Clear();

        TextAsset Texts = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "LanguageText");
                
        GameDatas gameDatas = JsonUtility.FromJson<GameDatas>(Texts.text);
        for (int i = 0; i < gameDatas.Infos.Length; i++)
        {
            m_TextDic.Add(gameDatas.Infos[i].Texts[0], gameDatas.Infos[i].Texts[m_LanguageNow]);
        }
    }

    public string GetText(string id)
    {
        string text = string.Empty;
        if (!m_TextDic.TryGetValue(id, out text))
        {
            Debug.LogError(string.Format("ID = {0} Language Not Found", id));
            // TryGetValue sets text to null on a miss, so it is reset here: a missing id logs an
            // error and returns an empty string, never null.
            text = string.Empty;
        }

        return text;
    }

    private int GetNowLanguage()
    {
        // Column 0 holds the id, so language columns start at 1. Any system language not listed
        // falls back to column 2, the same as English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                return 1;
            case SystemLanguage.English:
                return 2;
            case SystemLanguage.Japanese:
                return 3;
            case SystemLanguage.Russian:
                return 4;
            case SystemLanguage.French:
                return 5;
            case SystemLanguage.German:
                return 6;
            case SystemLanguage.Korean:
                return 7;
            default:
                return 2;
        }
    }
}


[Serializable]
public class GameDatas
{
    public GameData[] Infos;
}

[Serializable]
public class GameData
{
    public string[] Texts;
}
