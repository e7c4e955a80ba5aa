/*
 * Holds game-wide settings as static fields that other code reads through the class name: chat
 * speed, ad cooldown, reward and count limits, and the store and web addresses the game opens. The
 * class derives from MonoBehaviour but keeps no instance state, so nothing here needs a scene
 * object.
 */
using UnityEngine;

public class AppConst : MonoBehaviour
{
    public static readonly float ChatSpeed = 0.075f;
    /// <summary>
    /// 正常的广告的时间CD
    /// </summary>
    public static readonly int NormalAdCd = 240;
    /// <summary>
    /// 广告奖励
    /// </summary>
    public static readonly int AdReward = 1;
    public static readonly int AdMaxCount = 20;
    public static readonly int Evaluate = 3;
    public static readonly string AdUrlCN = "http://api.studio.example/littlegame.php?gameid=78";
    public static readonly string AdUrl = "http://api.games.example/littlegame.php?gameid=78";
    public static readonly string quitUrl = "https://api.studio.example/littlegametime.php?gameid=76&time=true";
    public static readonly string UnityRewardPlaceId = "rewardedVideo";
    public static readonly string LikeUrl = "https://www.taptap.com/app/153727";
    /// <summary>
    /// Unlike the other fields, MoreGameUrl is not readonly, so any code may reassign it at
    /// runtime.
    /// </summary>
    public static string MoreGameUrl = "https://www.taptap.com/developer/31902";
    public static readonly string[] AdUrls = { "http://www.studio-cn.example/game/dreambreaker/",
        "https://play.google.com/store/apps/details?id=com.example.room14.ggplay",
        "http://www.studio-cn.example/game/scrollescape/",
        "http://www.studio-cn.example/game/candyescape/",
        "http://www.studio-cn.example/game/fullmooncase/",
        "http://www.studio-cn.example/game/planc/"};
}
