/*
 * Parses the hint table from a JSON TextAsset into TipsInfo records and keeps them both in one
 * flat list and grouped by mission id. It answers which hints of a mission have been bought.
 * Bought ids are kept only in the save file: every query reads the file again, and each purchase
 * rewrites the whole comma-joined list. Init must run before the lookups, and calling it again
 * replaces both collections.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hints of TipConfig by mission; bought hint ids are kept in the file "GameTips".
/// </summary>
public class TipManager
{
    private static TipManager m_Instance;

    private List<TipsInfo> m_TipsInfos = new List<TipsInfo>();
    private Dictionary<int, List<TipsInfo>> m_MissionTips = new Dictionary<int, List<TipsInfo>>();

    public static TipManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new TipManager();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Each row: ID, mission id (MissionName + 1), UseGold, PicName, TipLanguage, Condition.
    /// </summary>
    public void Init(TextAsset Config)
    {
        m_TipsInfos.Clear();
        m_MissionTips.Clear();
        GameDatas l_Datas = JsonUtility.FromJson<GameDatas>(Config.text);
        for (int i = 0; i < l_Datas.Infos.Length; i++)
        {
            // Column 1 becomes the dictionary key and is not stored in TipsInfo. A row with fewer
            // than six columns, or with a non-numeric value in column 1 or 2, throws and stops the
            // parse partway.
            string[] l_Texts = l_Datas.Infos[i].Texts;
            TipsInfo l_Info = new TipsInfo
            {
                ID = l_Texts[0],
                UseGold = int.Parse(l_Texts[2]),
                PicName = l_Texts[3],
                TipLanguage = l_Texts[4],
                Condition = l_Texts[5],
            };
            int l_MissionId = int.Parse(l_Texts[1]);
            if (!m_MissionTips.ContainsKey(l_MissionId))
            {
                m_MissionTips.Add(l_MissionId, new List<TipsInfo>());
            }
            m_MissionTips[l_MissionId].Add(l_Info);
            m_TipsInfos.Add(l_Info);
        }
    }

    public List<string> GetMissionAreadyBuyTips(int MissionId)
    {
        List<string> l_Result = new List<string>();
        List<string> l_UnLock = GetUnLockTips();
        // The result keeps the table's order, not the order of purchase. A mission id with no rows
        // gives an empty list.
        foreach (TipsInfo l_Info in GetNowMissionAllTipsInfo(MissionId))
        {
            if (l_UnLock.Contains(l_Info.ID))
            {
                l_Result.Add(l_Info.ID);
            }
        }
        return l_Result;
    }

    public List<TipsInfo> GetNowMissionAllTipsInfo(int MissionId)
    {
        List<TipsInfo> l_Infos;
        return m_MissionTips.TryGetValue(MissionId, out l_Infos) ? l_Infos : new List<TipsInfo>();
    }

    public TipsInfo GetTipInfoByID(string ID)
    {
        // Returns null when no row has this ID; if IDs repeat, it returns the first row in table
        // order.
        return m_TipsInfos.Find(l_Info => l_Info.ID == ID);
    }

    public bool IsUnLock(string ID)
    {
        return GetUnLockTips().Contains(ID);
    }

    public static void AddUnLockTip(string ID)
    {
        List<string> l_UnLock = GetUnLockTips();
        // Nothing checks for duplicates: the id is appended and the list is written back, so a
        // file holding "a,b" becomes "a,b,c" after adding "c".
        l_UnLock.Add(ID);
        FileManager.WriteFile("GameTips", string.Join(",", l_UnLock));
    }

    private static List<string> GetUnLockTips()
    {
        string l_Text = FileManager.ReadFile("GameTips");
        // A missing or empty file reads as no bought hints.
        return string.IsNullOrEmpty(l_Text) ? new List<string>() : new List<string>(l_Text.Split(','));
    }
}

public class TipsInfo
{
    public string ID;
    public int UseGold;
    public string PicName;
    public string TipLanguage;
    public string Condition;
}
