/*
 * Runs the in-level inventory bar. Items picked up in the level are listed as BagItem slots; a tap
 * selects one, opens it as a large image or a bag pop, or combines it by the CSInfo recipes in
 * m_CombiInfos and m_SplitInfos. m_SelectedItem is the shared state: the first tap selects an
 * item, and a second tap on a different Combi item looks up a recipe with the selected one and
 * swaps the parts for the results. Removed slots go to m_ItemPool and floating pickup images to
 * m_FloatingPool, so AddBagItem and FloatingImage reuse them before instantiating prefabs. The
 * window also holds the gold label, the level-skip display and a settings panel.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Window_Bag : WindowBase
{
    /// <summary>
    /// Combine recipes, matched with the two parts in either order. m_CombiName lists the items
    /// given back, and m_Step is the mission step that follows.
    /// </summary>
    public CSInfo[] m_CombiInfos;
    /// <summary>
    /// Split recipes, matched by m_Part1Name against the selected item only.
    /// </summary>
    public CSInfo[] m_SplitInfos;

    public Image m_CSBg;
    public Image m_CSIcon;
    /// <summary>
    /// Entry 1 is the sound button, and Btn_Sound swaps its sprite between m_SoundSprites[0] for on
    /// and [1] for off.
    /// </summary>
    public Image[] m_Settings;
    public Text m_Gold;
    public Text m_SkipText;

    public Sprite[] m_SoundSprites;

    public RectTransform m_VerticalTrans;

    public GameObject m_SkipGo;
    public GameObject m_SkipBg;

    public GameObject m_BagItemPrefab;
    public GameObject m_FloatingPrefab;

    /// <summary>
    /// Item picked by the last tap, or null. SelectItem sets it, and RemoveItem, CloseBig,
    /// CloseBagPop and UnSelect clear it.
    /// </summary>
    public BagItem m_SelectedItem
    {
        get;
        private set;
    }

    /// <summary>
    /// Slots in the order they were added; AddBagItem keeps this in step with the layout order.
    /// </summary>
    private List<BagItem> m_ItemList = new List<BagItem>();
    private Stack<BagItem> m_ItemPool = new Stack<BagItem>();
    private Stack<Image> m_FloatingPool = new Stack<Image>();

    private Sequence m_SettingTweener;

    /// <summary>
    /// Skip state stored by ShowSkip and reset by HideSkip.
    /// </summary>
    private int m_SkipConsume;
    private string m_SkipID;
    private Action m_SkipCallBack;

    /// <summary>
    /// Stays -1 until Open picks a random index into AppConst.AdUrls for Btn_AdClick.
    /// </summary>
    private int m_AdIndex = -1;

    public GameObject SettingBG;

    public Image BtnSetting;
    public Image BtnTip;
    
    public RectTransform BagBg;

    //屏幕长宽比
    float screenAspect = Screen.height / (float)Screen.width;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        RefreshGoldCount();
    }

    public override void Open()
    {
        base.Open();
        // Screens with a height-to-width ratio above 1.78 get a 250-high bag background, and
        // others get 200. For example, 1080 by 2340 gives 2.17, while 1080 by 1920 gives 1.777 and
        // stays at 200. screenAspect is read once, when the component is created.
        if (screenAspect > 1.78)
        {
            BagBg.sizeDelta = new Vector2(640, 250);
        }
        else
        {
            BagBg.sizeDelta = new Vector2(640, 200);
        }
        
        AdManager.Instance.ShowBannerAd(false);
        // The promotion shows one of the other games, picked at random.
        m_AdIndex = UnityEngine.Random.Range(0, AppConst.AdUrls.Length);
        
        if (GameDataManager.Mission == 0)
        {
            BtnSetting.SetActive(false);
        }
        else
        {
            BtnSetting.SetActive(true);
        }

        RefreshGoldCount();
    }

    public override void Close()
    {
        base.Close();

        AdManager.Instance.HideBannerAd();
    }

    /// <summary>
    /// A PlayerPrefs value of 1 under SkipID makes the skip free, so the price text and its
    /// background are hidden. Otherwise the price shows as X and the cost, such as X3.
    /// </summary>
    public void ShowSkip(int SkipConsume, string SkipID, Action SkipCallBack)
    {
        m_SkipGo.SetActive(true);
        m_SkipBg.SetActive(true);

        m_SkipID = SkipID;
        m_SkipCallBack = SkipCallBack;

        if (PlayerPrefs.GetInt(SkipID, 0) == 1)
        {
            m_SkipConsume = 0;
            m_SkipText.enabled = false;
            m_SkipBg.SetActive(false);
        }
        else
        {
            m_SkipConsume = SkipConsume;
            m_SkipText.text = ("X" + m_SkipConsume);
            m_SkipText.enabled = true;
        }
    }

    public void HideSkip()
    {
        m_SkipBg.SetActive(false);
        m_SkipGo.SetActive(false);
        m_SkipConsume = 0;
        m_SkipCallBack = null;
    }

    public void RefreshGoldCount()
    {
        m_Gold.text = GameDataManager.Gold.ToString();
    }

    /// <summary>
    /// Handles a tap. With nothing selected, BagPop items open their pop and Tip or Split items
    /// open the big image, and the item is then selected. Tapping the selected item again closes
    /// what it opened and clears the selection. Tapping another item unselects the old one and acts
    /// on the new one, but a matching combine recipe consumes the pair and returns without
    /// selecting anything.
    /// </summary>
    public void SelectItem(BagItem Item)
    {
        ItemInfo Info = Item.m_Info;

        if (m_SelectedItem == null)
        {
            if (Info.m_ItemType == ItemType.BagPop)//背包栏弹出
            {
                //打开大图
                OpenBagPop(Item.m_Info);
            }
            else if (Info.m_ItemType == ItemType.Tip) //提示
            {
                //打开大图
                OpenBig(Info);
            }
            else if (Info.m_ItemType == ItemType.Split)
            {
                OpenBig(Info);
            }
        }
        else
        {
            //当前仅选择一个
            m_SelectedItem.UnSelect();
            // m_CSIcon.enabled is checked first, so a selected BagPop item with the big image
            // showing only closes the image.
            if (m_SelectedItem == Item) //点击同一张图片
            {
                if (m_CSIcon.enabled)
                {
                    CloseBig();
                }
                else if (m_SelectedItem.m_Info.m_ItemType == ItemType.BagPop)//点击同一个大图
                {
                    MissionManager.Instance.ClosePop();
                }
                m_SelectedItem = null;
                return;
            }
            else
            {
                if (Info.m_ItemType == ItemType.BagPop)//背包栏弹出
                {
                    //打开大图
                    OpenBagPop(Info);
                }
                else if (Info.m_ItemType == ItemType.Combi)//合并组件
                {
                    CSInfo CombiInfo;
                    // Without a recipe for the pair, the tapped Combi item just becomes the new
                    // selection.
                    if (GetCombiInfo(Info, out CombiInfo))
                    {
                        CmobiOrSplit(CombiInfo, Item);
                        return;
                    }
                }
                else if (Info.m_ItemType == ItemType.Tip) //提示
                {
                    //打开大图
                    OpenBig(Info);
                }
                else if (Info.m_ItemType == ItemType.Split)
                {
                    OpenBig(Info);
                }
                else if (m_CSIcon.enabled)
                {
                    CloseBig();
                }
            }
        }

        m_SelectedItem = Item;
        m_SelectedItem.Select();
    }

    /// <summary>
    /// Takes a slot from the pool or a new one and fills it with Info. With Floating, the slot's
    /// icon and trigger stay off until the flying image lands, and a pickup sound plays. Combine
    /// results pass false and skip the animation.
    /// </summary>
    public BagItem GetItem(ItemInfo Info, bool Floating = true)
    {
        BagItem item = AddBagItem();
        item.Refresh(Info);

        if (Floating)
        {
            item.m_Icon.enabled = item.m_Trigger.enabled = false;
            CoroutineManager.Instance.DelayStart(()=> { FloatingImage(item); });
            SoundManager.Instance.PlayEffect(SoundName.effect_pickup);
        }
        return item;
    }

    /// <summary>
    /// Expects a selection. By default the used item also goes back to the pool.
    /// </summary>
    public void UseItem(bool Destroy = true)
    {
        m_SelectedItem.UnSelect();
        if (Destroy)
        {
            RemoveItem(m_SelectedItem);
        }
    }

    public void UnSelect()
    {
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
    }

    public bool IsSelect(string ItemName)
    {
        if (m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName.Equals(ItemName))
        {
            return true;
        }
        return false;
    }

    public bool ConatinsItem(string ItemName)
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i].m_Info.m_ItemName.Equals(ItemName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Removes only the first slot with this name.
    /// </summary>
    public void DeleteItem(string ItemName)
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i].m_Info.m_ItemName.Equals(ItemName))
            {
                RemoveItem(m_ItemList[i]);
                return;
            }
        }
    }

    public void Clear()
    {
        CloseBig();

        for (int i = 0; i < m_ItemList.Count; i++)
        {
            // An item's bag pop goes with the level, so the next level builds it anew.
            MissionManager.Instance.DestroyBagPop(m_ItemList[i].m_Info.m_ItemName);
            // Cleared slots go back to m_ItemPool, so the next level reuses them.
            m_ItemList[i].Clear();
            m_ItemPool.Push(m_ItemList[i]);
        }

        m_ItemList.Clear();
    }

    /// <summary>
    /// Flies a copy of the item's sprite from the pointer to the slot's icon over 0.5 seconds. When
    /// the tween ends, the slot's icon and trigger are turned on and the image goes back to
    /// m_FloatingPool for the next pickup.
    /// </summary>
    private void FloatingImage(BagItem Item)
    {
        Image Floating;
        RectTransform FloatingTrans;
        if (m_FloatingPool.Count > 0)
        {
            Floating = m_FloatingPool.Pop();
            FloatingTrans = Floating.rectTransform;
            Floating.enabled = true;
        }
        else
        {
            // New images are parented under this window; pooled ones keep that parent and are only
            // re-enabled.
            Floating = Instantiate<GameObject>(m_FloatingPrefab).GetComponent<Image>();
            FloatingTrans = Floating.GetComponent<RectTransform>();
            FloatingTrans.SetParent(transform, false);
        }

        Floating.sprite = Item.m_Info.m_Sprite;
        // The pointer's screen position is turned into world space through the main camera.
        FloatingTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        FloatingTrans.DOMove(Item.m_IconTrans.position, 0.5f).OnComplete(() =>
        {
            Item.m_Icon.enabled = Item.m_Trigger.enabled = true;
            Floating.enabled = false;
            m_FloatingPool.Push(Floating);
        });
    }

    /// <summary>
    /// Pooled slots already sit under m_VerticalTrans. Moving them to the last sibling puts them at
    /// the end of the layout, which matches their place at the end of m_ItemList.
    /// </summary>
    private BagItem AddBagItem()
    {
        BagItem Item;
        if (m_ItemPool.Count > 0)
        {
            Item = m_ItemPool.Pop();
            m_ItemList.Add(Item);
            Item.GetComponent<RectTransform>().SetAsLastSibling();
            return Item;
        }

        Item = Instantiate<GameObject>(m_BagItemPrefab).GetComponent<BagItem>();
        Item.GetComponent<RectTransform>().SetParent(m_VerticalTrans, false);
        Item.Init(this);
        m_ItemList.Add(Item);
        return Item;
    }

    private void RemoveItem(BagItem Item)
    {
        // Dropping the selection first keeps m_SelectedItem from referring to a slot that is now
        // in the pool.
        if (Item == m_SelectedItem)
        {
            m_SelectedItem = null;
        }
        m_ItemList.Remove(Item);
        Item.Clear();
        m_ItemPool.Push(Item);
    }

    private void OpenBagPop(ItemInfo info)
    {
        // Closes the big image first so only one view is open. CloseBig also clears the selection,
        // and SelectItem sets it again afterwards.
        if(m_CSBg.enabled)
            CloseBig();

        MissionManager.Instance.OpenBagPop(info.m_ItemName);
    }

    public void CloseBagPop(string ItemName)
    {
        // Clears the selection only when the closed pop belongs to the selected item.
        if(m_SelectedItem != null && ItemName.Equals(m_SelectedItem.m_Info.m_ItemName))
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
    }

    private void OpenBig(ItemInfo Info)
    {
        m_CSIcon.sprite = Info.m_Sprite;
        m_CSIcon.enabled = m_CSBg.enabled = true;
    }

    private void CloseBig()
    {
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }

        m_CSIcon.sprite = null;
        m_CSIcon.enabled = m_CSBg.enabled = false;
    }

    /// <summary>
    /// Needs a selected item and matches either order. A recipe with parts key and box fits tapping
    /// key with box selected as well as tapping box with key selected, and the first match wins.
    /// </summary>
    private bool GetCombiInfo(ItemInfo Now, out CSInfo CSInfo)
    {
        CSInfo = null;
        for (int i = 0; i < m_CombiInfos.Length; i++)
        {
            if ((m_CombiInfos[i].m_Part1Name.Equals(Now.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(m_SelectedItem.m_Info.m_ItemName)) ||
                (m_CombiInfos[i].m_Part2Name.Equals(Now.m_ItemName) && m_CombiInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName)))
            {
                CSInfo = m_CombiInfos[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up the first split recipe whose first part is the selected item's name.
    /// </summary>
    private bool GetSplitInfo(out CSInfo CSInfo)
    {
        CSInfo = null;
        for (int i = 0; i < m_SplitInfos.Length; i++)
        {
            if (m_SplitInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
            {
                CSInfo = m_SplitInfos[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works out which of the two items is part 1 by comparing with the selection, then removes the
    /// parts whose m_Destroy flag is set. Removal comes before the results are added, so the freed
    /// slots in m_ItemPool are reused for them. Last, the mission's current step is set to the
    /// recipe's m_Step.
    /// </summary>
    private void CmobiOrSplit(CSInfo CSInfo, BagItem Item)
    {
        if (CSInfo.m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
        {
            if (CSInfo.m_Destroy1)
            {
                RemoveItem(m_SelectedItem);
            }
            if (CSInfo.m_Destroy2)
            {
                RemoveItem(Item); 
            }
        }
        else
        {
            if (CSInfo.m_Destroy1)
            {
                RemoveItem(Item);
            }
            if (CSInfo.m_Destroy2)
            {
                RemoveItem(m_SelectedItem);
            }
        }

        for (int i = 0; i < CSInfo.m_CombiName.Length; i++)
        {
            GetItem(GameDataManager.GetItemInfo(CSInfo.m_CombiName[i]), false);
        }

        MissionManager.Instance.m_MissionNow.m_StepNow = CSInfo.m_Step;
    }

    /// <summary>
    /// A Tip's big image is view only. Other items split when a recipe exists for them, and the big
    /// image then closes.
    /// </summary>
    public void Btn_BigIconClick()
    {
        if(m_SelectedItem.m_Info.m_ItemType == ItemType.Tip)
        {
            return;
        }

        CSInfo Split;
        if(!GetSplitInfo(out Split))
        {
            return;
        }

        CmobiOrSplit(Split, m_SelectedItem);
        CloseBig();
    }
    
    public void Btn_CloseBig()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        CloseBig();
    }
    public void Btn_Setting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // The time scale stays at 0 while settings are open; Btn_CloseSetting and Btn_Restart set
        // it back to 1.
        GameManager.Instance.GameTimeScale(0);
        RefreshGoldCount();
        SettingBG.SetActive(true);
    }

    public void Btn_CloseSetting()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        GameManager.Instance.GameTimeScale(1);
        SettingBG.SetActive(false);
    }
    
    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        SettingBG.SetActive(false);
        // Restarts the current mission by name, then sets the time scale back to 1.
        GameManager.Instance.StartMission(MissionManager.Instance.m_MissionNow.m_MissionName);
        GameManager.Instance.GameTimeScale(1);
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.MoreGameUrl);
    }
    
    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        Application.OpenURL(AppConst.LikeUrl);
    }
    /// <summary>
    /// Toggles the saved sound flag and the sprite on m_Settings[1]. The click sound plays only
    /// when sound is turned on, after StartSound.
    /// </summary>
    public void Btn_Sound()
    {
        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_Settings[1].sprite = m_SoundSprites[1];
            SoundManager.Instance.StopSound();
        }
        else
        {
            GameDataManager.IsOpenSound = true;
            m_Settings[1].sprite = m_SoundSprites[0];
            SoundManager.Instance.StartSound();
            SoundManager.Instance.PlayEffect(SoundName.effect_button);
            // A start with sound off left the music stopped.
            SoundManager.Instance.PlayBGM();
        }
    }
    
    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        SettingBG.SetActive(false);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).BackToHome();
    }
    
    public void Btn_GoStore()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        SettingBG.SetActive(false);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }
    
    public void Btn_Tip()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }
    
    public void Btn_Skip()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Skipping the level costs 3 gold, as the paid lock skips do.
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowSkip(3, () =>
        {
            GameDataManager.Gold -= 3;
            Window_Result.Succ();
        });
    }

    public void Btn_AdClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Opens the game link picked in Open.
        Application.OpenURL(AppConst.AdUrls[m_AdIndex]);
    }

    public void Btn_OpenBtnTip()
    {
        BtnTip.gameObject.SetActive(true);
    }
    
    public void Btn_CloseBtnTip()
    {
        BtnTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the settings button from outside this window, as Open does for mission 0.
    /// </summary>
    public void BagSettingTrue()
    {
        BtnSetting.SetActive(true);
    }
    
    public void BagSettingFalse()
    {
        BtnSetting.SetActive(false);
    }
}
