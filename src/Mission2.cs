/*
 * Drives the cat-and-fish scene. Clicking the fish sends the cat to it, and the outcome depends on
 * whether Cat2Go ran earlier. With Cat2Go, the mission succeeds and records M2Success; without it,
 * the second cat chases the first away and the mission fails. Cat2Go records its operation and
 * plays a timed sequence that clears the second cat from the scene. DoFail picks a failure scene,
 * a result index and a saved setting from the operation name, while the loading background blocks
 * input.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission2 : MissionBase {
    public Cat m_Cat;
    public Cat2 m_Cat2;

    public GameObject m_Cat2Eat;

    public GameObject m_Panel2CatSeize;
    public GameObject m_Panel2Boy;
    public RectTransform m_BoyTran;
    public PlayFrameBySprites m_BoyFrame;

    public GameObject m_HitCat;

    public GameObject m_Fish;
    public GameObject m_Ball;//篮球
    public GameObject NextPanel;

    public Image hungry;    
    public GameObject CatSound;

    /// <summary>
    /// Input starts unblocked; the click handlers and DoFail turn blocking back on.
    /// </summary>
    void Start() {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }

    /// <summary>
    /// 猫吃鱼流程
    /// </summary>
    public void Btn_CatEatFish() {
        // 锁定选项
        m_Fish.GetComponent<Button>().enabled = false; // 禁止选项
        m_Cat2.GetComponent<Image>().raycastTarget = false; // 禁用 Cat2
        hungry.enabled = false;// 取消饥饿心智
        CatSound.SetActive(false);

        // 弹出loading 阻塞时间流，防止选项
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        // 猫跑到石头前
        m_Cat.CatRun(new Vector2(-16f, -111f), 2f, () => {
            // 猫坐下
            m_Cat.ChangeSprite("CatM2_01_0014_猫吃鱼");
            m_Fish.SetActive(false);

            //【前置任务】
            if (GameDataManager.GetOperation("Cat2Go")) {
                // Without Cat2Go, the chase ends in DoFail with an empty name, which falls to the
                // last branch there: the beat sound plays, then Fail(0) follows after 1.5 seconds.
                Succ();
            } else { 
                // 猫2跑过去 并把猫赶跑
                m_Cat2.CatRun(new Vector2(35.7f, -60f), 2f, () => {
                    // 猫2 站立
                    m_Cat2.SetStand();

                    m_HitCat.SetActive(true);
                    m_Cat.gameObject.SetActive(false);

                    DoFail(string.Empty);
                });
            }
        });
    }

    /// <summary>
    /// 保护小猫
    /// </summary>
    public void Cat2Go() {
        GameDataManager.SetOperation("Cat2Go");

        //保护猫
        //取消锁定右侧，让玩家选择大鱼跑过去投喂 抱起小猫
        m_Cat2.GetComponent<Image>().raycastTarget = false;

        // Timeline: after 1 second the boy moves for 1 second. Then the second cat runs off over 3
        // seconds, after which the boy follows over 4 seconds and the cat is hidden.
        CoroutineManager.Instance.DelayStart(1f, () => {
            m_BoyTran.DOAnchorPos(new Vector2(263f, -56f), 1f).OnComplete(() => {
                m_BoyFrame.Stop();
                m_Cat2Eat.SetActive(false);
                // 下一个场景
                m_Ball.SetActive(true);
                
                m_Cat2.CatRun(new Vector2(-700f, -26f), 3f, () => {
                    m_BoyTran.DOAnchorPos(new Vector2(-700f, -56f), 4f);
                    m_BoyFrame.Play();
                    m_Cat2.gameObject.SetActive(false);
                });
            });
        });
    }

    public override void DoFail(string operationName) {
        base.DoFail(operationName);
        // Blocks input for every failure branch before the delayed result window.
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        // 小猫被打等 
        //猫二赶跑猫 后 选了大鱼，猫M2Succ导致提示投喂成功
        if (operationName == "Cat2UseM2Fish") {
            // 锁定选项
            m_Fish.GetComponent<Button>().enabled = false;
            // Repeats the input locks from Btn_CatEatFish because this branch replays the same run
            // and chase.
            m_Cat2.GetComponent<Image>().raycastTarget = false;
            hungry.enabled = false;// 取消饥饿心智
            CatSound.SetActive(false);

            // 猫跑到石头前
            m_Cat.CatRun(new Vector2(-16f, -111f), 2f, () => {
                // 猫坐下
                m_Cat.ChangeSprite("CatM2_01_0014_猫吃鱼");
                m_Fish.SetActive(false);

                // 猫2跑过去 并把猫赶跑
                m_Cat2.CatRun(new Vector2(35.7f, -60f), 2f, () => {
                    // 猫2 站立
                    m_Cat2.SetStand();

                    m_HitCat.SetActive(true);
                    m_Cat.gameObject.SetActive(false);

                    SoundManager.Instance.PlayEffect(SoundName.effect_M2CatBeat);

                    CoroutineManager.Instance.DelayStart(2f, () => {                        
                        Window_Result.Fail(0);
                        // The setting is written only the first time, since the check reads false
                        // until it is saved.
                        if (!GameDataManager.GetSetttingData("M2Cat2Beat", false)) {
                            GameDataManager.SaveSetting("M2Cat2Beat", "1");
                        }
                    });
                });
            });
        }
        //猫被铲子铲
        else if (operationName == "M2UseShovel" || operationName == "GetM2Fish") {
            // Both operation names share this scene, result index 1 and the M2Child setting.
            m_Panel2CatSeize.SetActive(true);
            m_Panel2Boy.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.effect_M2Child);

            CoroutineManager.Instance.DelayStart(1.5f, () => {                
                Window_Result.Fail(1);
                if (!GameDataManager.GetSetttingData("M2Child", false)) {
                    GameDataManager.SaveSetting("M2Child", "1");
                }
            });
        } else {
            SoundManager.Instance.PlayEffect(SoundName.effect_M2CatBeat);
            CoroutineManager.Instance.DelayStart(1.5f, () => {
                Window_Result.Fail(0);
                if (!GameDataManager.GetSetttingData("M2Cat2Beat", false)) {
                    GameDataManager.SaveSetting("M2Cat2Beat", "1");
                }
            });
        }
    }

    // 成功
    public override void Succ() {
        base.Succ();
        // Guarded so M2Success is set only when not already present.
        if (!GameDataManager.GetOperation("M2Success")) {
            GameDataManager.SetOperation("M2Success");
        }

        Window_Result.Succ();
    }
}
