/*
 * Boots the game. Awake starts async loads of every asset bundle, and a coroutine polls until
 * loading ends. Only then does Init create the UI root and initialize the window, mission, sound,
 * language and data managers in that order. Init also starts the SDK and the ad server requests,
 * schedules crash reporting, and either starts the first mission on a new game or opens the start
 * window. The remaining methods move between the start window and missions, and OnApplicationPause
 * may show the pause window when the app resumes during play.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RTLTMPro;
using LitJson;
using UnityEngine.Purchasing;
using UnityEngine.Rendering;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    private void Awake()
    {
        // The HttpRequestManager, MissionManager and SoundManager singletons add themselves to
        // this object through Instance, so Instance must be set before anything reaches them.
        Instance = this;

        //设置帧率为30
        Application.targetFrameRate = 30;

        Application.backgroundLoadingPriority = ThreadPriority.High; //设置后台加载线程的优先级为高

        Application.runInBackground = true; //设置游戏在后台的时候继续执行

        AssetBundleManager.Instance.Init();

        // Every value of the AssetBundleNames enum is requested, so adding an enum member adds one
        // more bundle to load at startup.
        AssetBundleNames[] bundleNames = (AssetBundleNames[])Enum.GetValues(typeof(AssetBundleNames));
        for (int i = 0; i < bundleNames.Length; i++)
        {
            AssetBundleManager.Instance.LoadAssetBundleAsync(bundleNames[i]);
        }

        StartCoroutine(WaitForLoadAllAssetBundles());
    }

    public void Init()
    {
        // Writes 1 under Mission1's enum name on every launch.
        PlayerPrefs.SetInt(MissionName.Mission1.ToString(), 1);
        // The UI root is created first because MissionManager.Init, the SDK call and
        // GameDataManager's settings error path all read UIRoot.Instance.
        GameObject.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot")).GetComponent<UIRoot>().Init();

        WindowManager.Instance.Init();
        MissionManager.Instance.Init();
        SoundManager.Instance.Init();
        LanguageManager.Instance.Init();
        GameDataManager.Init();





        NorvarioSDK.Instance.Init(UIRoot.Instance.m_Canvas, IAPTYPE.GoogleAndIos, true);
        // Asks the ad server for its information on opening and on starting the game.
        HttpRequestManager.Instance.Request<AdInfo>(AppConst.AdUrl, ServerBackInfo);
        // Neither request sets FailedToDo, so on a network or server error no callback runs and
        // the ad flags keep their defaults.
        HttpRequestManager.Instance.Request<AdInfo>(AppConst.quitUrl, QuitBackInfo);



        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        

        // Exception handling is switched on two seconds later through CoroutineManager, not at
        // once.
        CoroutineManager.Instance.DelayStart(2.0f, () =>
        {
            BuglyAgent.EnableExceptionHandler();
            BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");
        });



        //如果新游戏
        if (GameDataManager.Mission == 0)
        {
            // On a new game this starts Mission1 directly, which also opens the bag window, and
            // then records FirstGame in the settings file.
            Instance.StartMission(MissionName.Mission1);
            GameDataManager.SaveSetting("FirstGame", "true");
        }

        else
        {
            //打开开始界面
            WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
        }
        
    }


    /// <summary>
    /// 开始游戏回调
    /// </summary>
    /// <param name="info">广告信息</param>
    private void QuitBackInfo(AdInfo info)
    {
    }

    /// <summary>
    /// 打开游戏回调
    /// </summary>
    /// <param name="info">广告信息</param>
    private void ServerBackInfo(AdInfo info)
    {
        // Runs only after a successful ad server response. The content of info is not read.
        GameDataManager.ServerBackInfo = true;
        GameDataManager.IsShowAd = true;
    }

    /// <summary>
    /// Yields once per frame while IsLoadAseetBundle is true, then calls Init exactly once.
    /// </summary>
    private IEnumerator WaitForLoadAllAssetBundles()
    {
        while (AssetBundleManager.Instance.IsLoadAseetBundle)
        {
            yield return 0;
        }

        Init();
    }

    /// <summary>
    /// Closes the start window, opens the mission and the bag, and then sets the bag's tip button:
    /// closed for Mission1, open for every other mission. The GetWindow call relies on OpenWindow
    /// having just created the bag.
    /// </summary>
    public void StartMission(MissionName MissionIndex)
    {
        WindowManager.Instance.CloseWindow(WindowName.Window_Start);
        MissionManager.Instance.OpenMission(MissionIndex);
        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
        if (MissionIndex == MissionName.Mission1)
        {
            Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            window_Bag.Btn_CloseBtnTip();
        }
        else
        {
            Window_Bag window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            window_Bag.Btn_OpenBtnTip();
        }
    }

    public void GoNext()
    {
        // Opens the mission whose enum value is one above the current one, and OpenMission closes
        // the current one first. Unlike StartMission, it does not touch the bag's tip button or
        // the start window.
        var missionName = (MissionName)((int)MissionManager.Instance.m_MissionNow.m_MissionName + 1);

        MissionManager.Instance.OpenMission(missionName);
    }

    public void BackToStart()
    {
        // CloseMissionNow needs a current mission, so BackToStart and the two methods below must
        // only run while a level is open.
        MissionManager.Instance.CloseMissionNow();
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    public void BackToStartCloseSelect()
    {
        MissionManager.Instance.CloseMissionNow();
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        // OpenWindow returns the window, so the start screen can be adjusted right after opening
        // it. Here its mission selection is closed; BackToStartAchicve instead sends it to results
        // with FailIndex.
        Window_Start window_Start = WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
        window_Start.CloseSelectMission();
    }

    public void BackToStartAchicve(int FailIndex)
    {
        MissionManager.Instance.CloseMissionNow();
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        Window_Start window_Start = WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
        window_Start.Btn_ResultToAch(FailIndex);
    }


    public void GameTimeScale(float Scale)
    {
        // 0 freezes time-scaled updates and tweens, and 1 is normal speed.
        Time.timeScale = Scale;
    }


    private void OnApplicationPause(bool value)
    {
        // Acts only on resume, when value is false. The pause window opens only if none of the
        // start, result or pause windows is active and AdManager.CanShowPause allows it.
        if (!value) // 恢复时
        {
            Window_Start window_Start = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
            if (window_Start != null && window_Start.gameObject.activeInHierarchy)
            {
                return;

            }
            Debug.Log("不是初始界面");
            Window_Result window_Result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
            if (window_Result != null && window_Result.gameObject.activeInHierarchy)
            {
                return;
            }
            Debug.Log("不是结算界面");
            Window_Pause window_Pause = WindowManager.Instance.GetWindow<Window_Pause>(WindowName.Window_Pause);
            if (window_Pause != null && window_Pause.gameObject.activeInHierarchy)
            {
                return;
            }          
            Debug.Log("不是暂停界面");

            if (AdManager.Instance.CanShowPause()) {
                Debug.Log("可以显示"); WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
            }
           
               
        }
    }

    //广告信息
    [Serializable]
    public class AdInfo
    {
        /// <summary>
        /// Public fields on a Serializable class, so JsonUtility can fill them from the decoded
        /// server response.
        /// </summary>
        public long time = 0;
        public bool showInters = true;
        public string chinaView = string.Empty;
        public string moregame = string.Empty;
    }
}
