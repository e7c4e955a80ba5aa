/*
 * Runs the river scene. Clicking the otter with the crab selected consumes the crab and sets
 * isRunRiver, so the next otter click plays the success path ending in Success(2.5f). Any earlier
 * otter click without the crab, or a water click, drops the cat into the river and fails 2 seconds
 * after the fall. UseM3Branches3 in DoFail plays another failure. Each failure saves its setting
 * the first time.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission3 : MissionBase
{

    public GameObject m_BellSoundImage; // 铃铛的声音图标
    public Image m_WaterRipple; // 铃铛音波
    public CanvasGroup m_CanvasGroup; // 铃铛放大背景

    public GameObject m_OtterHeadObj; // 探出来的水獭
    public GameObject m_Otter; // 救出来的水獭

    public RectTransform m_OtterTransform;

    public Cat m_Cat; //猫

    public GameObject m_SleepoObj; // 睡眠的水獭

    public GameObject m_CrabObj1;
    public GameObject m_CrabObj3;

    public GameObject m_CatInWaterObj; // 猫掉进河里
    public GameObject m_OtterEatobj;

    public GameObject BtnWater;//水
    public GameObject BtnOtter;//水獭

    // Z赞
    public Image[] m_SleepZ;
    public Image m_CatSleepy; // 猫睡着
    public Image m_CatSleepyChat; // 猫睡着了

    /// <summary>
    /// False until a crab is fed; it switches Btn_ClickOtter from the crab check to the success
    /// path.
    /// </summary>
    private bool isRunRiver;
    /// <summary>
    /// Blocks repeat cat clicks for 1.5 seconds after each accepted one.
    /// </summary>
    private bool isPlayCatSound;

    void Start() {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    public void ClickBell() {
        SoundManager.Instance.PlayEffect(SoundName.effect_clickBell);
        // The ripple fades in over 1 second, then the background group over 1 second, and only
        // then are the ripple and bell icon hidden, about 2 seconds in all.
        m_WaterRipple.DOFade(1f, 1f).OnComplete(() => {
            //print("音波扩散");
            m_CanvasGroup.DOFade(1f, 1f).OnComplete(() => {
                //print("背景变白");
                m_WaterRipple.Hide();
                m_BellSoundImage.SetActive(false);
            });
        });
    }

    /// <summary>
    /// 有螃蟹，猫掉去河里
    /// </summary>
    public void Btn_ClickOtter() {
        //当前两种情况 有螃蟹，猫掉进河里
        if (!isRunRiver) {
            //有螃蟹的情况，点击水獭判断拿着螃蟹还是铲子          
            var bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

            // A selected crab is consumed and recorded as UseM3Crab. Nothing moves yet; the player
            // must click the otter again.
            if (bag.IsSelect("M3Crab")) {
                bag.DeleteItem("M3Crab");
                GameDataManager.SetOperation("UseM3Crab");
                isRunRiver = true;
                m_OtterEatobj.SetActive(true);
                BtnWater.SetActive(false);
            } else {
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                m_Cat.CatRun(new Vector2(129f, 116f), 1.5f, () => {
                    SoundManager.Instance.PlayEffect(SoundName.effect_M3M10Water);
                    m_CatInWaterObj.SetActive(true);
                    m_Cat.SetActive(false);

                    CoroutineManager.Instance.DelayStart(2f, () => {
                        Window_Result.Fail(2);
                        if (!GameDataManager.GetSetttingData("M3River", false)) {
                            GameDataManager.SaveSetting("M3River", "1");
                        }
                    });
                });
            }
        } else {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            // The otter button is disabled so the success sequence cannot start twice.
            BtnOtter.GetComponent<Button>().enabled = false;
            if (!GameDataManager.GetOperation("M3Success")) {
                GameDataManager.SetOperation("M3Success");
            }

            m_Cat.CatRun(new Vector2(129f, 116f), 1.5f, () => {
                //猫跑过去 把水獭导出来
                m_OtterHeadObj.SetActive(false);
                m_Otter.SetActive(true);
                m_Cat.gameObject.SetActive(false);
                m_OtterTransform.DOAnchorPos(new Vector2(236f, 253f), 1f).OnComplete(() => {
                    m_Otter.SetActive(false);
                    m_SleepoObj.SetActive(true);
                    m_SleepZ[0].Show();
                    m_SleepZ[1].Show();

                    // Success is called only after the cat run (1.5 s) and the otter move (1 s)
                    // finish.
                    Success(2.5f);
                });
            });
        }
    }

    /// <summary>
    /// 猫跑到河边掉进河里
    /// </summary>
    public void Btn_ClickRiver() {
        // Hiding the water button first keeps a second click from restarting the fall.
        BtnWater.SetActive(false);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        m_Cat.CatRun(new Vector2(129f, 116f), 1.5f, () => {
            //猫掉下去了

            SoundManager.Instance.PlayEffect(SoundName.effect_M3M10Water);
            m_CatInWaterObj.SetActive(true);
            m_Cat.SetActive(false);

            CoroutineManager.Instance.DelayStart(2f, () => {
                Window_Result.Fail(2);
                if (!GameDataManager.GetSetttingData("M3River", false)) {
                    GameDataManager.SaveSetting("M3River", "1");
                }
            });
        });
    }

    /// <summary>
    ///点击猫跳出对话
    /// </summary>
    public void CatClick() {
        if (!isPlayCatSound) {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, () => {
                isPlayCatSound = false;
            });

            // Completing running tweens first snaps both images to their end state, so a new click
            // restarts the bubble from a known state.
            m_CatSleepy.DOComplete();
            m_CatSleepyChat.DOComplete();

            m_CatSleepy.Visiable();
            // Two yoyo loops fade the chat in over 1 second and back out over 1 second; the sleepy
            // image is hidden after both.
            m_CatSleepyChat.DOFade(1f, 1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
                m_CatSleepy.InVisiable();
            });
        }
    }

    /// <summary>
    /// Never ends on its own: it waits a random 0.5 to 1.5 seconds, shows the image for 0.25
    /// seconds, hides it and repeats until the coroutine is stopped.
    /// </summary>
    IEnumerator Blink(Image image) {
        while (true) {
            yield return new WaitForSeconds(Random.Range(.5f, 1.5f));
            image.enabled = true;
            yield return new WaitForSeconds(0.25f);
            image.enabled = false;
        }
    }

    public override void DoFail(string operationName) {
        base.DoFail(operationName);
        //拖动分支 动画 变3
        if (operationName == "UseM3Branches3") {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;

            // The cat runs for 1 second, then the crab image swaps from m_CrabObj1 to m_CrabObj3,
            // and result index 3 appears 2 seconds later.
            m_Cat.CatRun(new Vector2(52f, -200f), 1f, () => {
                SoundManager.Instance.PlayEffect(SoundName.effect_M2CatBeat);
                //变张图变
                m_CrabObj1.SetActive(false);
                m_CrabObj3.SetActive(true);
                m_Cat.SetActive(false);
                //弹出被拖住的猫 单独作业
                CoroutineManager.Instance.DelayStart(2f, () => {
                    Window_Result.Fail(3);
                    if (!GameDataManager.GetSetttingData("M3Crab", false)) {
                        GameDataManager.SaveSetting("M3Crab", "1");
                    }
                });
            });
        }
    }

    // 成功
    public override void Succ() {
        base.Succ();
        Window_Result.Succ();
    }
}
