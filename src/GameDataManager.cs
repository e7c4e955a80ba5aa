/*
 * Keeps the game's saved player data and some per-session state in one static class. Most
 * properties read and write PlayerPrefs keys directly, so each get or set goes to the preference
 * store and nothing is cached. The static constructor loads the bag item table from the gamedatas
 * bundle. Init loads the tip config and the JSON settings file, and SaveSetting rewrites that file
 * whole on each change. Tips are spent through UseTip or UnlockTip, and the bag window is
 * refreshed if it exists. The tip-index helpers read the current mission from MissionManager and
 * build unlock keys of the form mission number, dash, step number.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public static class GameDataManager
{

    /// <summary>
    /// Per-level flags keyed by string. They are only ever set to true or cleared, and an absent
    /// key reads as false. MissionManager clears them whenever it builds a new level instance.
    /// </summary>
    private static Dictionary<string, bool> m_OperationDic = new Dictionary<string, bool>();

    /// <summary>
    /// Bag item rows keyed by their first text column. Each row is kept whole: GetItemInfo reads
    /// column 1 as the sprite name and column 2 as the item type number.
    /// </summary>
    private static Dictionary<string, string[]> m_BagItemDic = new Dictionary<string, string[]>();

    //设置数据字典
    public static Dictionary<string, string> m_SettingDic { get; private set; }

    /// <summary>
    /// Set by the ad server callback in GameManager; only ever raised to true.
    /// </summary>
    public static bool ServerBackInfo = false;

    public static bool IsShowAd = true;

    //看广告播放次数
    public static int AdCount
    {
        get { return PlayerPrefs.GetInt("AdCount", 0); }
        set { PlayerPrefs.SetInt("AdCount", value); }
    }

    //是否执行过评价
    public static bool IsApprise
    {
        get { return PlayerPrefs.GetInt("IsApprise", 0) == 1; }
        set { PlayerPrefs.SetInt("IsApprise", value ? 1 : 0); }
    }

    //是否正在载入评价
    public static bool IsAppriseLoading
    {
        get { return PlayerPrefs.GetInt("IsAppriseLoading", 0) == 1; }
        set { PlayerPrefs.SetInt("IsAppriseLoading", value ? 1 : 0); }
    }

    

    //是否开启声音
    public static bool IsOpenSound
    {
        get { return PlayerPrefs.GetInt("Sound", 1) == 1; }
        set { PlayerPrefs.SetInt("Sound", value ? 1 : 0); }
    }
    

    //游戏语言
    public static int Language
    {
        // -1 means no language has been chosen yet, and LanguageManager.RefreshTexts replaces it
        // with a value taken from the system language. Any other value is used as a column index
        // into the language text table.
        get { return PlayerPrefs.GetInt("Language", -1); }
        set { PlayerPrefs.SetInt("Language", value); }
    }

    //当前关卡
    public static int Mission
    {
        // A value of 0 marks a new game: GameManager.Init then starts Mission1 instead of opening
        // the start window.
        get { return PlayerPrefs.GetInt("Mission", 0); }
        set { PlayerPrefs.SetInt("Mission", value); }
    }

    //已通关
    public static bool IsOpassMission
    {
        get { return PlayerPrefs.GetInt("IsOpassMission", 0) == 1; }
        set { PlayerPrefs.SetInt("IsOpassMission", value ? 1 : 0); }
    }


    /// <summary>
    /// Held in memory only, unlike the PlayerPrefs-backed properties, so it starts at 0 on each
    /// launch.
    /// </summary>
    public static int failureCount = 0;

    //新手引导
    public static bool IsGuide { get { return PlayerPrefs.GetInt("IsGuide22", 0) == 1; } set { PlayerPrefs.SetInt("IsGuide22", value ? 1 : 0); } }
    public static bool IsFirstGuide { get { return PlayerPrefs.GetInt("IsFirstGuide22", 0) == 1; } set { PlayerPrefs.SetInt("IsFirstGuide22", value ? 1 : 0); } }


    public static bool isFirstMission1Animation;

    /// <summary>
    /// The setter is private, so in this class the balance changes only through UseTip, UseTipShop
    /// and RewardTip. Each change is written to PlayerPrefs at once.
    /// </summary>
    public static int TipCount
    {
        get { return PlayerPrefs.GetInt("TipCount", 0); }
        private set { PlayerPrefs.SetInt("TipCount", value); }
    }

    //钱
    public static int Gold
    {
        get { return PlayerPrefs.GetInt("Gold", 0); }
        set { PlayerPrefs.SetInt("Gold", value); }
    }

    /// <summary>
    /// Runs once, before the first use of any member of this class, so the gamedatas bundle must
    /// already be loaded. The first use happens inside GameManager.Init, which runs after the
    /// bundle wait. A duplicate first column makes Add throw, and an exception in a static
    /// constructor leaves the class unusable for the rest of the run.
    /// </summary>
    static GameDataManager()
    {
        TextAsset bagItems = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "BagItems");
        GameDatas Items = JsonUtility.FromJson<GameDatas>(bagItems.text);
        for (int i = 0; i < Items.Infos.Length; i++)
        {
            m_BagItemDic.Add(Items.Infos[i].Texts[0], Items.Infos[i].Texts);
        }
    }

    /// <summary>
    /// Needs the bundles to be loaded. It also fills m_SettingDic, which stays null until then, so
    /// GetSetttingData and SaveSetting must not be called earlier.
    /// </summary>
    public static void Init()
    {
        TextAsset tipConfig = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "TipConfig");
        TipManager.Instance.Init(tipConfig);
        InitSettingData();
    }

    /// <summary>
    /// Builds a new ItemInfo on each call and loads its sprite from the textures bundle by column
    /// 1. Column 2 must parse as an integer or int.Parse throws. An unknown name logs an error and
    /// returns null, so callers must check the result.
    /// </summary>
    public static ItemInfo GetItemInfo(string ItemName)
    {
        string[] info;
        if (m_BagItemDic.TryGetValue(ItemName, out info))
        {
            return new ItemInfo(ItemName, (ItemType)int.Parse(info[2])) { m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, info[1]) };
        }

        Debug.LogError("没有道具:" + ItemName + "的信息");
        return null;
    }


    //提示是否解锁
    public static bool IsUnlockTip(string TipName)
    {
        // The tip name itself is the PlayerPrefs key, so tip flags share one key space with every
        // other preference stored here.
        return PlayerPrefs.GetInt(TipName, 0) == 1;
    }

    //设置提示已解锁
    public static void SetUnlockTip(string TipName)
    {
        Debug.Log("UnlockTip");
        PlayerPrefs.SetInt(TipName, 1);
    }

    //解锁提示
    public static bool UnlockTip(string TipName, int value, bool isReduce = true)
    {
        Debug.Log("UnlockTip");
        // Spends tips first and marks the tip as unlocked only if spending succeeded. With
        // isReduce false the balance is only checked, so the tip unlocks without cost whenever the
        // balance covers value. If spending fails, UseTip has already opened the shop.
        if (UseTip(value, isReduce))
        {
            Debug.Log("SetInt "+TipName);
            PlayerPrefs.SetInt(TipName, 1);
            return true;
        }

        return false;
    }

    //使用提示
    public static bool UseTip(int value, bool isReduce = true)
    {
        // Example: with 5 tips and value 3, the balance drops to 2 and the method returns true.
        // With 2 tips, the balance is left alone, Window_CW opens on its shop page, and the method
        // returns false.
        if (TipCount >= value)
        {
            if (isReduce)
            {
                TipCount -= value;
            }
            Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (window_Bag != null)
            {
                window_Bag.RefreshGoldCount();
            }
            return true;
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).GoShop();
            return false;
        }
    }
    /// <summary>
    /// Same check and spend as UseTip, but a short balance just returns false without opening any
    /// window.
    /// </summary>
    public static bool UseTipShop(int value, bool isReduce = true)
    {
        if (TipCount >= value)
        {
            if (isReduce)
            {
                TipCount -= value;
            }
            Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (window_Bag != null)
            {
                window_Bag.RefreshGoldCount();
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    //奖励提示
    public static void RewardTip(int value)
    {
        // Adds value to the saved balance, shows the reward in Window_CW, and refreshes the bag
        // window if it has been created.
        TipCount += value;
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowReward(value);
        Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (window_Bag != null)
        {
            window_Bag.RefreshGoldCount();
        }
    }


    /// <summary>
    /// 获取本关解锁提示id
    /// </summary>
    /// <returns>解锁id列表</returns>
    public static int[] getMissionTipUnlock()
    {
        // Steps are numbered from 1 to m_StepMax inclusive, which is why the loop bound is
        // m_StepMax + 1. Example: for mission value 2 with steps 1 and 3 unlocked, it checks keys
        // 2-1, 2-2 and 2-3 and returns [1, 3].
        List<int> result = new List<int>();
        int missionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
        string str = missionIndex + "-";
        for (var i = 1; i < MissionManager.Instance.m_MissionNow.m_StepMax + 1; i++)
        {
            if (IsUnlockTip(str + i))
            {
                result.Add(i);
            }
        }

        return result.ToArray();
    }


    /// <summary>
    /// 获取本关第一个未完成的提示索引
    /// </summary>
    /// <param name="unlock">本关解锁提示id列表</param>
    /// <returns>提示索引</returns>
    public static int GetMissionFirstTipIndex(int[] unlock)
    {
        // Returns a position in unlock, not a step number: the first unlocked step that is not
        // complete. If all of them are complete it returns the last position, and for an empty
        // array it returns 0. Example: for unlock [1, 3] with step 1 complete, it returns 1.
        for (var i = 0; i <= unlock.Length - 1; i++)
        {
            if (!MissionManager.Instance.m_MissionNow.m_StepComplete[unlock[i]]) return i;
        }

        return unlock.Length > 0 ? unlock.Length - 1 : 0;
    }

    /// <summary>
    /// 获取本关下一个未完成的提示id
    /// </summary>
    /// <param name="index">当前提示索引</param>
    /// <returns>提示id，若0则表示之后没有未完成的提示</returns>
    public static int getMissionNextTipIndex(int index)
    {
        // Unlike GetMissionFirstTipIndex, this returns a step number. 0 can mean "none" because
        // steps start at 1. m_StepComplete is indexed by step number up to m_StepMax.
        for (var i = index + 1; i < MissionManager.Instance.m_MissionNow.m_StepMax + 1; i++)
        {
            if (!MissionManager.Instance.m_MissionNow.m_StepComplete[i]) return i;
        }

        return 0;
    }

    /// <summary>
    /// 获取本关下一个已解锁的提示id
    /// </summary>
    /// <param name="index">当前提示索引</param>
    /// <returns>提示id，若0则表示之后没有已解锁的提示</returns>
    public static int getMissionNextLockTipIndex(int index)
    {
        // Same scan as getMissionNextTipIndex but over unlock flags. Completion is not checked, so
        // it can return a step that is already done.
        int missionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
        string str = missionIndex + "-";
        for (var i = index + 1; i < MissionManager.Instance.m_MissionNow.m_StepMax + 1; i++)
        {
            if (IsUnlockTip(str + i)) return i;
        }

        return 0;
    }

    //计算两点的飞行时间(与飞行高度有关)
    public static float getJumpTime(Vector3 pointV, Vector3 jumpV)
    {
        //x与y不相等的情况下因当与heigh取最大的位移值
        var v1 = Mathf.Abs(pointV.x - jumpV.x);
        var v2 = Mathf.Abs(pointV.y - jumpV.y);

        //测绘后为固定值320,如需增加测绘点力度请修改此值
        const float speed = 320;

        // The larger of the two distances is divided by 320, and the diagonal length is not used.
        // Example: dx 640 and dy 160 give 640 / 320 = 2 seconds.
        return v1 < v2 ? v2 / speed : v1 / speed;
    }

    //获取操作状态
    public static bool GetOperation(string Key)
    {
        // TryGetValue leaves value false for a missing key, so an operation that was never set
        // reads as not done.
        bool value = false;
        m_OperationDic.TryGetValue(Key, out value);
        return value;
    }

    //设置操作状态
    public static void SetOperation(string Key)
    {
        // The indexer overwrites an existing key, so setting the same key again does not throw the
        // way Add would.
        m_OperationDic[Key] = true;
    }

    //清除操作状态
    public static void ClearOperation()
    {
        m_OperationDic.Clear();
    }


    //初始化游戏设置存档
    public static void InitSettingData()
    {
        Serialization<string, string> l_SettingData = null;
        try
        {
            // A read or parse failure is logged and shown as floating text, then execution
            // continues with null data, so the settings start as an empty dictionary instead of
            // stopping startup.
            l_SettingData = JsonUtility.FromJson<Serialization<string, string>>(FileManager.ReadFile("Setting"));
        }
        catch (Exception e)
        {
            Debug.LogError("设置存档损坏！" + e);
            UIRoot.Instance.ShowFloatingText("设置存档损坏！");
        }

        if (l_SettingData == null)
        {
            m_SettingDic = new Dictionary<string, string>();
            Debug.Log("null");
        }
        else
        {
            m_SettingDic = l_SettingData.ToDictionary();
        }
    }

    //获取设置信息
    public static string GetSetttingData(string Key, string defaultValue = "")
    {
        string Value;
        // Reads only the in-memory dictionary, never the file.
        if (m_SettingDic.TryGetValue(Key, out Value))
        {
            return Value;
        }
        else
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Any non-empty stored string reads as true, including "false"; only an empty string reads as
    /// false. A missing key returns defaultValue.
    /// </summary>
    public static bool GetSetttingData(string Key, bool defaultValue = false)
    {
        string Value;
        if (m_SettingDic.TryGetValue(Key, out Value))
        {
            return !string.IsNullOrEmpty(Value);
        }
        else
        {
            return defaultValue;
        }
    }

    //保存设置信息
    public static void SaveSetting(string Key, string Value)
    {
        // Updates memory first, then serializes the whole dictionary through the Serialization
        // wrapper, because JsonUtility does not serialize dictionaries itself. The Setting file is
        // rewritten with all keys on every save.
        if (m_SettingDic.ContainsKey(Key))
        {
            m_SettingDic[Key] = Value;
        }
        else
        {
            m_SettingDic.Add(Key, Value);
        }

        String s = JsonUtility.ToJson(new Serialization<string, string>(m_SettingDic));
        FileManager.WriteFile("Setting", s);
    }
}
