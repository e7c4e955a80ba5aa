/*
 * Handles a mission's clicks on top of MissionBase. Each item handler checks which item Window_Bag
 * has selected and removes it with DeleteItem. It then swaps images, starts a success animation,
 * or plays a failure animation before a delayed Window_Result.Fail call. Btn_Clip and Btn_Tree
 * keep their progress in isPutStone and isTree, which stop them from reacting after a result. The
 * tip methods only record an operation flag once, and every delay goes through
 * CoroutineManager.DelayStart.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class Mission16 : MissionBase {

    public GameObject[] FailAnim;
    public GameObject FireAnim;
    public Image[] m_Objects;
    public GameObject[] m_Item;
    public GameObject Panel2;
    public GameObject SuccAnim;
    public GameObject TentPop;
    public GameObject RotateSkipButton;
    public GameObject RotateResetButton;

    /// <summary>
    /// 是否放大石块
    /// </summary>
    private bool isPutStone;
    /// <summary>
    /// 倒树几次
    /// </summary>
    private int isTree = 0;

    /// <summary>
    /// 是否已经播放了猫咪的声音（防止多次触发<猫咪你可别咬我们>）
    /// </summary>
    private bool isPlayCatSound = false;
    
    #region UI点击事件

    /// <summary>
    /// 放大石头/开帐篷
    /// </summary>
    public void Btn_Clip()
    {
        // Clicking with any other item, or with none selected, fails. Only CatM16Item1 succeeds,
        // and after that isPutStone makes further clicks do nothing.
        if(!isPutStone)
        {
            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag.IsSelect("CatM16Item1"))
            {
                // m_Objects holds Image components, so disabling image 0 and enabling image 1
                // swaps the picture without deactivating any GameObject.
                m_Objects[0].enabled = false;
                m_Objects[1].enabled = true;
                isPutStone = true;
                TentPop.SetActive(true);
                bag.DeleteItem("CatM16Item1");
                if (!GameDataManager.GetOperation("UseCatM16Item1"))
                {
                    GameDataManager.SetOperation("UseCatM16Item1");
                }
            }
            else
            {
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_man);
                FailAnim[0].SetActive(true);
                // Fail(22) comes 1.5s after the failure animation starts, and the M16Clip setting
                // is saved as "1" only if it is not set yet.
                CoroutineManager.Instance.DelayStart(1.5f, () =>
                {
                    Window_Result.Fail(22);

                    if (!GameDataManager.GetSetttingData("M16Clip", false))
                    {
                        GameDataManager.SaveSetting("M16Clip", "1");
                    }
                });
            }
        }
    }

    /// <summary>
    /// 倒树1/2/3
    /// </summary>
    public void Btn_Tree()
    {
        // isTree acts as a small state machine. In state 0, item 5 leads to 1 (success), item 2 to
        // 3 (fire failure) and item 3 to 2, where only item 2 is accepted. States 1 and 3 are
        // final, and in state 0 with none of those items selected nothing happens.
        if(isTree == 0)
        {
            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag.IsSelect("CatM16Item5"))
            {
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                if (!GameDataManager.GetOperation("UseCatM16Item5"))
                {
                    GameDataManager.SetOperation("UseCatM16Item5");
                }
                isTree = 1;
                m_Objects[2].enabled = false;
                m_Objects[3].enabled = true;
                m_Item[3].SetActive(false);
                m_Item[4].SetActive(false);
                m_Item[5].SetActive(false);           
                // Panel2 is hidden and SuccAnim shown 1.5s after the image swap, while the item
                // leaves the bag at once.
                CoroutineManager.Instance.DelayStart(1.5f, () =>
                {
                    SuccAnim.SetActive(true);
                    Panel2.SetActive(false);
                });
                bag.DeleteItem("CatM16Item5");
            }
            else if (bag.IsSelect("CatM16Item2"))
            {
                // The fire ending is the same in states 0 and 2: the fire animation starts at
                // once, the sound and failure animation follow after 1s, then Fail(23) comes 1.5s
                // later and M16Fire is saved once.
                isTree = 3;
                FireAnim.SetActive(true);
                bag.DeleteItem("CatM16Item2");

                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                CoroutineManager.Instance.DelayStart(1.0f, () =>
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_fire);
                    FailAnim[1].SetActive(true);
                    CoroutineManager.Instance.DelayStart(1.5f, () =>
                    {
                        Window_Result.Fail(23);

                        if (!GameDataManager.GetSetttingData("M16Fire", false))
                        {
                            GameDataManager.SaveSetting("M16Fire", "1");
                        }
                    });
                });
            }
            else if (bag.IsSelect("CatM16Item3"))
            {
                // Item 3 only swaps image 2 for image 4 and moves to state 2; it neither switches
                // on raycasting nor ends the level.
                isTree = 2;
                m_Objects[2].enabled = false;
                m_Objects[4].enabled = true;
                bag.DeleteItem("CatM16Item3");
            }
        }
        else if (isTree == 2)
        {
            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag.IsSelect("CatM16Item2"))
            {
                isTree = 3;
                FireAnim.SetActive(true);
                bag.DeleteItem("CatM16Item2");

                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                CoroutineManager.Instance.DelayStart(1.0f, () =>
                {
                    SoundManager.Instance.PlayEffect(SoundName.effect_fire);
                    FailAnim[1].SetActive(true);
                    CoroutineManager.Instance.DelayStart(1.5f, () =>
                    {
                        Window_Result.Fail(23);

                        if (!GameDataManager.GetSetttingData("M16Fire", false))
                        {
                            GameDataManager.SaveSetting("M16Fire", "1");
                        }
                    });
                });
            }
        }
    }
    /// <summary>
    /// 1/8检查线路
    /// </summary>
    public void Btn_Box()
    {
        // Items 7 and 8 each reveal one of m_Item 0 and 1, and they can be used in either order.
        // The check below runs on every click, even with no item selected.
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag.IsSelect("CatM16Item7"))
        {
            m_Item[0].SetActive(true);
            bag.DeleteItem("CatM16Item7");
        }
        else if(bag.IsSelect("CatM16Item8"))
        {
            m_Item[1].SetActive(true);
            bag.DeleteItem("CatM16Item8");
        }
        // activeInHierarchy also needs both objects' parents to be active. Once both objects are
        // showing, m_Item 2 is hidden and the rotate skip and reset buttons appear.
        if (m_Item[1].activeInHierarchy && m_Item[0].activeInHierarchy)
        {
            m_Item[2].SetActive(false);
            RotateSkipButton.SetActive(true);
            RotateResetButton.SetActive(true);
        }      
    }
    #endregion
    #region tip

    /// <summary>
    /// 10驾驶室里的钩子
    /// </summary>
    public void SaveM16Tip4()
    {
        // The M16DirveItem operation is recorded only if it is not already set, so repeated calls
        // have no further effect.
        if (!GameDataManager.GetOperation("M16DirveItem"))
        {
            GameDataManager.SetOperation("M16DirveItem");
        }
    }
    /// <summary>
    /// 7车厢架子上的箱子
    /// </summary>
    public void SaveM16Tip8()
    {
        if (!GameDataManager.GetOperation("M16CarriageItem"))
        {
            GameDataManager.SetOperation("M16CarriageItem");
        }
    }
    #endregion

    public void PlayCatSound()
    {
        // isPlayCatSound blocks repeat clicks for 1.5s after the sound starts, so rapid taps play
        // it at most once in that time.
        if(!isPlayCatSound)
        {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                isPlayCatSound = false;
            });
        }
    }
}
