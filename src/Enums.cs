/// <summary>
/// 窗口名称，与窗口预制体同名
/// </summary>
public enum WindowName
{
    /// <summary>
    /// WindowManager.OpenWindow uses each member's ToString() as the prefab name it loads from the
    /// prefabs bundle and also as its cache key, so renaming a member needs a prefab with the new
    /// name.
    /// </summary>
    Window_Start,
    Window_Bag,
    Window_CW,
    Window_Store,
    Window_Result,
    Window_Setting,
    Window_Pause,
    Window_AlreadyBuyTip,
    Window_Tips,
}

/// <summary>
/// 关卡名称，与关卡预制体同名；数值从0起连续，GoNext和关卡按钮依赖这个顺序
/// </summary>
public enum MissionName
{
    Mission1, Mission2, Mission3, Mission4, Mission5, Mission6, Mission7, Mission8,
    Mission9, Mission10, Mission11, Mission12, Mission13, Mission14, Mission15, Mission16,
}

/// <summary>
/// 声音名称，与音频同名
/// </summary>
public enum SoundName
{
    bgm_Attack, bgm_M5Rock, bgm_escape, bgm_normal,
    effect_CarStart, effect_M10M15shoot, effect_M10Skills, effect_M10eletricity, effect_M11TigerFail,
    effect_M12ClickBrid, effect_M14Game, effect_M16Boom, effect_M2CatBeat, effect_M2Child,
    effect_M3M10Water, effect_M6OpenWindow, effect_M7M13Fail, effect_M8electricity, effect_M9ClickTiger,
    effect_Phone, effect_button, effect_clickBell, effect_clickCat, effect_clickSnake, effect_failed,
    effect_fire, effect_man, effect_pickup, effect_success,
}

/// <summary>
/// 资源包名称，与StreamingAssets下的文件夹同名
/// </summary>
public enum AssetBundleNames
{
    /// <summary>
    /// LoadAssetBundleAsync joins Name.ToString() to the streaming assets path, so the member
    /// prefabs reads the file named prefabs there; WindowManager loads every window prefab from
    /// this bundle.
    /// </summary>
    prefabs,
    gamedatas,
    sounds,
    textures,
}

/// <summary>
/// 道具类型，数值与BagItems表第三列相同
/// </summary>
public enum ItemType
{
    Normal = 0,
    BagPop = 1,
    Tip = 2,
    Split = 3,
    Combi = 4,
}

public enum AnimType
{
    Move,
    PunchRotate,
    Rotate,
    Jump,
    Fade,
}

public enum GameAnimType
{
    PlayOnce,
    ShortLoop,
}

/// <summary>
/// 窗口层级
/// </summary>
public enum Depth
{
    Normal,
}

/// <summary>
/// 通用文本，数值为LanguageText表中的id
/// </summary>
public enum TextID
{
    /// <summary>
    /// Extension.SetText casts a member to int and uses that number's string as the lookup key, so
    /// Ok looks up "1" and Store looks up "17"; changing a value changes which text is shown.
    /// </summary>
    Ok = 1,
    Cancel = 2,
    ConnectionFailedTitle = 3,
    ConnectionFailedContent = 4,
    skipTip = 5,
    TipNotEnough = 6,
    ShopContent = 7,
    WatchTipTitle = 8,
    WatchTip = 9,
    ADReward = 10,
    ADReWardTip = 11,
    AdEnough = 12,
    LoadingAd = 13,
    Evaluate = 14,
    EvaluateGetTip = 15,
    BackToStartContent = 16,
    Store = 17,
}
