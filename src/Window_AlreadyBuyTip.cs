/*
 * Shows the hints the player has bought for the current mission, lets them page through them, and
 * sells the next hint for gold. Open works out the mission number, then ShowTyep picks one of two
 * panels: the hint browser when bought hints exist, or a first-buy offer priced from the first
 * hint whose conditions are not all met. The browser keeps the bought hint IDs in
 * nowMisAreadyBuyTipIDs, with nowIndex as the shown position. The Pre and Next buttons move
 * nowIndex, and Next steps past the end to buy the next hint. Buying subtracts
 * GameDataManager.Gold, saves the unlock through TipManager and refreshes this window's and the
 * bag's gold labels. Open sets the game time scale to 0, and Btn_Close and Btn_FirstPanelClose set
 * it back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_AlreadyBuyTip : WindowBase
{
    public Image m_TipImage;
    public Image m_BtnPreImage;
    public Image m_BtnNextImage;
    public Text m_TitleName;
    public Image m_MaskImage;
    public Text m_TipsContent;
    public GameObject m_NextBuyImage;
    public Text m_NextTipGold;
    public GameObject tipPanel;
    public GameObject firstBuyPanel;
    public GameObject NextBuyPanel;
    /// <summary>
    /// Position in nowMisAreadyBuyTipIDs of the hint on screen. OnBtnNextTouch can push it one past
    /// the last entry, which stands for the buy slot, and steps it back when nothing is bought
    /// there.
    /// </summary>
    private int nowIndex = 0; 
    /// <summary>
    /// Bought hint IDs of the mission. EnterTip fills it from TipManager, NowUnlockImage grows it
    /// after a purchase, and Close empties it.
    /// </summary>
    private List<string> nowMisAreadyBuyTipIDs = new List<string>();
    private int infoCount = 0;
    /// <summary>
    /// Mission number used for every TipManager lookup. Open sets it to the current mission's enum
    /// value plus one, so enum value 4 gives 5.
    /// </summary>
    private int m_MissionId;

    //首次购买
    public Text firstBuyPanelText;
    public Text firstBuyPanelTextYes;
    public Text firstBuyPanelTextNo;
    
    //下一个购买
    public Text NextBuyPanelText;
    public Text NextBuyPanelTextYes;
    public Text NextBuyPanelTextNo;
    
    public Text m_Gold;

    /// <summary>
    /// All three panels start hidden, and ShowTyep turns on the one that fits when the window
    /// opens.
    /// </summary>
    private void Awake()
    {
        tipPanel.SetActive(false);
        firstBuyPanel.SetActive(false);
        NextBuyPanel.SetActive(false);
    }

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        RefreshGoldCount();
    }

    public override void Open()
    {
        base.Open();
        m_MissionId = (int) MissionManager.Instance.m_MissionNow.m_MissionName + 1;
        m_TitleName.text = LanguageManager.Instance.GetText("120");
        // The first-buy text set here is replaced in ShowTyep when a hint is on offer, with its
        // price filled in.
        firstBuyPanelText.text = LanguageManager.Instance.GetText("161");
        firstBuyPanelTextYes.text = LanguageManager.Instance.GetText("124");
        firstBuyPanelTextNo.text = LanguageManager.Instance.GetText("125");
        RefreshGoldCount();
        ShowTyep();
        // The time scale stays at 0 while the window is up. Btn_Close, Btn_FirstPanelClose and the
        // empty-list branch of EnterTip set it back to 1.
        GameManager.Instance.GameTimeScale(0);
    }

    /// <summary>
    /// Resets only the browsing state and hides NextBuyPanel; the time scale is left for the caller
    /// to restore.
    /// </summary>
    public override void Close()
    {
        base.Close();
        nowIndex = 0;
        infoCount = 0;
        nowMisAreadyBuyTipIDs.Clear();
        NextBuyPanel.SetActive(false);
    }
    
    //检测是否有已购买提示
    private bool IsNowMissionAreadyBuyTip()
    {
        // True when TipManager returns at least one bought hint for m_MissionId.
        var nowTips = TipManager.Instance.GetMissionAreadyBuyTips(m_MissionId);
        if (nowTips.Count > 0)
        {
            return true;
        }

        return false;
    }
    
    //选择显示需要显示的类型
    private void ShowTyep()
    {
        // With bought hints the browser is shown. Otherwise the first-buy panel appears only if
        // some hint still has an unmet condition, and with no such hint both panels stay hidden.
        if (IsNowMissionAreadyBuyTip())
        {
            tipPanel.SetActive(true);
            firstBuyPanel.SetActive(false);
            EnterTip();
        }
        else
        {
            var tipInfo = EnterFisrtTip();
            if (tipInfo == null)
            {
                tipPanel.SetActive(false);
                firstBuyPanel.SetActive(false);
            }
            else
            {
                tipPanel.SetActive(false);
                firstBuyPanel.SetActive(true);
                
                // The [consume] marker in the text for key 104 is replaced by the hint's price, so
                // a UseGold of 5 puts 5 in its place.
                firstBuyPanelText.text = LanguageManager.Instance.GetText(104.ToString())
                        .Replace("[consume]",tipInfo.UseGold.ToString());
            }
        }
    }
    
    /// <summary>
    /// Builds the browser. It loads the bought IDs, chooses which one to show first, sets the Pre,
    /// Next and buy widgets, then refreshes both gold labels. With no bought IDs it closes the
    /// window and sets the time scale back to 1.
    /// </summary>
    private void EnterTip()
    {
        m_NextBuyImage.SetActive(false);
        infoCount = 0;
        nowMisAreadyBuyTipIDs.Clear();
        nowMisAreadyBuyTipIDs = TipManager.Instance.GetMissionAreadyBuyTips(m_MissionId);
        //对索引排序一遍
        for (int i = 0; i < nowMisAreadyBuyTipIDs.Count-1; i++)
        {
            // A single pass swaps neighbours whose left ID compares greater, so [b, a, c] becomes
            // [a, b, c].
            if (string.Compare(nowMisAreadyBuyTipIDs[i], nowMisAreadyBuyTipIDs[i + 1], false) == 1)
            {
                var mid = nowMisAreadyBuyTipIDs[i];
                nowMisAreadyBuyTipIDs[i] = nowMisAreadyBuyTipIDs[i + 1];
                nowMisAreadyBuyTipIDs[i + 1] = mid;
            }
        }

        if (nowMisAreadyBuyTipIDs.Count > 0)
        {
            //先显示第一个
            if (nowMisAreadyBuyTipIDs.Count == 1)
            {
                m_BtnPreImage.gameObject.SetActive(false);
                m_BtnNextImage.gameObject.SetActive(true);
                ShowLastImage();//召唤已经解锁的
                // With one bought hint, Next and the buy price stay up when CheckBuy finds another
                // hint to sell. When none is left, Next is hidden, and Pre is turned on only if
                // the hint's conditions are all met.
                if (IsCheckOk(nowMisAreadyBuyTipIDs[0]))
                {
                    var info = CheckBuy();//召唤未解锁的？
                    if (info != null)
                    {
                        m_BtnNextImage.gameObject.SetActive(true);
                        m_NextBuyImage.SetActive(true);
                        m_NextTipGold.text = info.UseGold.ToString();
                    }
                    else
                    {
                        m_NextBuyImage.SetActive(false);
                        m_BtnPreImage.gameObject.SetActive(true);
                        m_BtnNextImage.gameObject.SetActive(false);
                        firstBuyPanel.SetActive(false);
                    }
                }
                else
                {
                    var info = CheckBuy();//召唤未解锁的？
                    if (info != null)
                    {
                        m_NextBuyImage.SetActive(true);
                        m_NextTipGold.text = info.UseGold.ToString();
                    }
                    else
                    {
                        m_BtnNextImage.gameObject.SetActive(false);
                        m_NextBuyImage.SetActive(false);
                    }
                }
            }
            else
            {
                m_BtnPreImage.gameObject.SetActive(false);
                int index = -1;//查找到的元素处于第几个
                // Finds the first bought hint whose conditions are not all met yet and shows it,
                // so a hint still in play comes first. For example, with [a, b, c] and only a met,
                // index becomes 1 and b is shown.
                for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++)
                { 
                    //Tip没有解锁的话，先显示没有解锁的；解锁后，才显示其他
                    string id = nowMisAreadyBuyTipIDs[i];
                    if (!IsCheckOk(id))//没有解锁
                    {
                        ShowImageById(id); 
                        index = i;
                        break;
                    }
                }
 
                if (index > -1)
                {
                    // When that hint is the last entry, Next stays up only as a buy button for the
                    // next hint. ShowLastImage then shows the same last entry and sets the mask
                    // alpha.
                    if (index + 1 == nowMisAreadyBuyTipIDs.Count)
                    {
                        m_BtnNextImage.gameObject.SetActive(false);
                        var info = CheckBuy();
                        if (info != null)
                        {
                            m_NextBuyImage.SetActive(true);
                            m_NextTipGold.text = info.UseGold.ToString();
                            m_BtnNextImage.gameObject.SetActive(true);
                        }
                        
                        if (nowMisAreadyBuyTipIDs.Count == 1)
                        {
                            m_BtnPreImage.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_BtnPreImage.gameObject.SetActive(true);
                        }
                        
                        ShowLastImage();
                    }
                    else
                    {
                        // Inside the list, Pre is hidden on the first entry, and Next is shown
                        // because later hints follow.
                        if (index == 0)
                        {
                            m_BtnPreImage.gameObject.SetActive(false);
                            //最后一个时，检测购买
                            if (index + 1 == nowMisAreadyBuyTipIDs.Count)
                            {
                                var info = CheckBuy();
                                if (info != null)
                                {
                                    m_NextBuyImage.SetActive(true);
                                    m_NextTipGold.text = info.UseGold.ToString();
                                    m_BtnNextImage.gameObject.SetActive(true);
                                }
                                else
                                {
                                    m_BtnNextImage.gameObject.SetActive(false);
                                    m_NextBuyImage.SetActive(false);
                                    firstBuyPanel.SetActive(false);//关闭按钮！
                                }
                            }
                        }
                        else
                        {
                            m_BtnPreImage.gameObject.SetActive(true);
                        }
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Every bought hint's conditions are met here. The last one is shown with Pre
                    // on, and Next serves only as the buy button when CheckBuy finds a hint.
                    ShowLastImage();
                    m_BtnPreImage.gameObject.SetActive(true);
                    var info = CheckBuy();//召唤未解锁的？
                    m_BtnNextImage.gameObject.SetActive(true);
                    if (info != null)
                    {
                        m_NextBuyImage.SetActive(true);
                        m_NextTipGold.text = info.UseGold.ToString();
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_BtnNextImage.gameObject.SetActive(false);
                        m_NextBuyImage.SetActive(false);
                        firstBuyPanel.SetActive(false);
                    }
                }
                
            }

            RefreshToalGold();
            RefreshGoldCount();
        }
        else
        {
            Close();
            GameManager.Instance.GameTimeScale(1);
        }
    }
    
    /// <summary>
    /// True when index is the last position, as with index 2 and three IDs.
    /// </summary>
    private bool isShowLast(int index)
    {
        //最后一个时
        if (index+1 == nowMisAreadyBuyTipIDs.Count)
        {
            return true;
        }

        return false;

    }
    
    //显示已解锁的倒数一个
    public void ShowLastImage()
    {
        // Points at the last entry. With an empty list nowIndex becomes -1, and ShowImage's range
        // check then leaves the view unchanged.
        nowIndex = nowMisAreadyBuyTipIDs.Count-1;
        ShowImage(nowIndex);
        Color c = m_MaskImage.color;
        // Mask alpha of 100 out of 255, about 0.39.
        c.a = 100f/255;
        m_MaskImage.color = c;
    }

    /// <summary>
    /// Called after a purchase while nowIndex sits one past the end, so Insert appends. With two
    /// IDs and nowIndex 2, the new ID goes to slot 2 and is shown. The list then holds at least one
    /// ID, so Pre is always turned on.
    /// </summary>
    public void NowUnlockImage(string ID)
    {
        nowMisAreadyBuyTipIDs.Insert(nowIndex,ID);
        ShowImage(nowIndex);
        if (nowMisAreadyBuyTipIDs.Count>0)
        {
            m_BtnPreImage.gameObject.SetActive(true);    
        }
       
    }
    
    //显示图片
    private void ShowImage(int index)
    {
        // Ignores out-of-range indexes, such as -1 from an empty list or the one-past-end buy
        // slot.
        if (nowMisAreadyBuyTipIDs.Count>0 &&index>-1&& index<nowMisAreadyBuyTipIDs.Count)
        {
            string id = nowMisAreadyBuyTipIDs[index];
            var tipInfo = TipManager.Instance.GetTipInfoByID(id);
            // The sprite is loaded from the textures asset bundle by the hint's PicName, and the
            // text comes from its TipLanguage key.
            m_TipImage.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, tipInfo.PicName);
            m_TipsContent.text = LanguageManager.Instance.GetText(tipInfo.TipLanguage);
        }
    }
    //显示图片
    private void ShowImageById(string id)
    { 
        // Linear search. On a match nowIndex follows the shown entry; with no match nothing
        // changes.
        for (int i = 0; i < nowMisAreadyBuyTipIDs.Count; i++)
        {
            if (nowMisAreadyBuyTipIDs[i].Equals(id))
            {
                ShowImage(i);
                nowIndex = i;
                break;
            }
        }
    }

    //上一个
    public void OnBtnPreTouch()
    {
        // Pre is hidden at index 0, so a tap normally moves to an entry that exists. The buy image
        // is hidden because the view is no longer at the end.
        nowIndex--;
        if (nowIndex>=0)
        {
            m_BtnNextImage.gameObject.SetActive(true);
            ShowImage(nowIndex);
            //倒数第二个时
            if (nowIndex == 0)
            {
                m_BtnPreImage.gameObject.SetActive(false);
            }
            //购买
            m_NextBuyImage.SetActive(false);
        }
    }

    //下一个
    public void OnBtnNextTouch()
    {
        // Moving past the last ID enters the buy slot, which the else branch below handles.
        nowIndex++;
        //第二个索引时显示
        if (nowMisAreadyBuyTipIDs.Count>1)
        {
            m_BtnPreImage.gameObject.SetActive(true);
        }

        var showImage = false;
        //先检测当前是否有未解锁的
        if (nowIndex < nowMisAreadyBuyTipIDs.Count)
        {
            ShowImage(nowIndex);
            showImage = true;
        }

        if (showImage)
        {
            // Reaching the last ID shows the next hint's price on Next if one can be bought, or
            // hides Next when none is left.
            if (nowIndex + 1 >= nowMisAreadyBuyTipIDs.Count)//即将显示最后一个
            {
                var info = CheckBuy();
                if (info != null)
                {
                    //先显示下一个阶段的购买按钮
                    m_NextBuyImage.SetActive(true);
                    m_NextTipGold.text = info.UseGold.ToString();
                    m_BtnNextImage.gameObject.SetActive(true);
                }
                else
                {
                    m_BtnNextImage.gameObject.SetActive(false);
                    m_NextBuyImage.SetActive(false);
                }
            }
            else//还有可以查看的提示时，召唤图片
            {
                Debug.Log("===========OnBtnNextTouch===========1");
            }
        }
        else
        {
            // In the buy slot, enough gold pays for the hint, saves it, appends it and shows it.
            // Short of gold, nowIndex steps back and the shop prompt opens.
            var tipInfo = CheckBuy();
            if (tipInfo != null)
            {
                if (GameDataManager.Gold >= tipInfo.UseGold)
                {
                    //扣金币
                    // Gold is checked first, so the balance never goes negative here; for example
                    // 50 - 30 = 20.
                    GameDataManager.Gold -= tipInfo.UseGold;
                    //保存解锁
                    SaveTipData(tipInfo.ID);
                    //显示解锁的
                    NowUnlockImage(tipInfo.ID);
                    RefreshToalGold();
                    RefreshGoldCount();
                    
                    var nextInfo = CheckBuy();//召唤未解锁的？
                    if (nextInfo != null)
                    {
                        m_NextBuyImage.SetActive(true);
                        m_NextTipGold.text = nextInfo.UseGold.ToString();
                        m_BtnNextImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_NextBuyImage.SetActive(false);
                        m_BtnNextImage.gameObject.SetActive(false);

                        m_NextTipGold.text = string.Empty;
                    }
                }
                else
                {
                    // Nothing was bought, so the view stays on the last hint.
                    nowIndex--;
                    //打开商店界面！
                    WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).TipsGoShop();
                }
            }
            else
            {
                //解锁完成后，再点击下一个
                nowIndex--;
                // With nothing left to buy, nowIndex was stepped back to the last ID, so Pre works
                // from there.
                m_BtnNextImage.gameObject.SetActive(false);
                m_NextBuyImage.SetActive(false);
                firstBuyPanel.SetActive(false);
                
                m_BtnPreImage.gameObject.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Returns the first hint of the mission, in TipManager's order, whose conditions are not all
    /// met and which is not unlocked yet. It returns null when there is none or the mission has no
    /// hint list.
    /// </summary>
    private TipsInfo CheckBuy()
    {
        TipsInfo result=null;    
        
        var tipInfos = TipManager.Instance.GetNowMissionAllTipsInfo(m_MissionId);
        if (tipInfos!=null)
        {
            for (int i = 0; i < tipInfos.Count; i++)
            {
                if (IsCanBuy(tipInfos[i].ID) && !TipManager.Instance.IsUnLock(tipInfos[i].ID))
                {
                    result = tipInfos[i];
                    break;
                }
            }
        }

        return result;
    }
    
    /// <summary>
    /// True only when every comma-separated entry of the hint's Condition passes
    /// GameDataManager.GetOperation, so "x,y" with y failing gives false. Every entry is checked,
    /// with no early exit.
    /// </summary>
    private bool IsCheckOk(string id)
    {
        var tipInfo = TipManager.Instance.GetTipInfoByID(id);
        var condition = tipInfo.Condition;
        var datas = condition.Split(',');
        bool result = true;
        for (int j = 0; j < datas.Length; j++)
        {
            if (!GameDataManager.GetOperation(datas[j]))
            {
                result = false;
            }
        }

        return result;
    }


    //检测是否能购买
    private bool IsCanBuy(string ID)
    {
        // The opposite of IsCheckOk: true as soon as one condition entry fails. A hint is
        // therefore for sale only while part of its condition is still unmet.
        var tipInfo = TipManager.Instance.GetTipInfoByID(ID);
        var condition = tipInfo.Condition;
        var datas = condition.Split(',');
        bool result = false;
        for (int j = 0; j < datas.Length; j++)
        {
            if (!GameDataManager.GetOperation(datas[j]))
            {
                result = true;
                break;
            }
        }

        return result;
    }
    
    //解锁提示
    //保存
    private void SaveTipData(string ID)
    {
        TipManager.AddUnLockTip(ID);
    }
    
    private void RefreshGoldCount()
    {
        m_Gold.text = GameDataManager.Gold.ToString();
    }

    /// <summary>
    /// Keeps the bag window's gold label in step after a purchase; nothing happens when
    /// WindowManager returns no bag window.
    /// </summary>
    private void RefreshToalGold()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag!=null)
        {
            bag.RefreshGoldCount();
        }
    }
    
    public void Btn_GoStore()
    {
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        Close();
    }

    public void Btn_FirstPanelClose()
    {
        Close();
        GameManager.Instance.GameTimeScale(1);
    }
    
    /// <summary>
    /// A balance below 1 goes straight to the shop prompt, and OnBtnBuyPuzzles checks the actual
    /// price again.
    /// </summary>
    public void Btn_FirstPanelBuyTip()
    {
        //判断是否有金币
        if (GameDataManager.Gold<1)
        {
            //打开商店界面
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).TipsGoShop();
        }
        else
        {
            OnBtnBuyPuzzles();
        }
    }

    public void Btn_Close()
    {
        Close();
        GameManager.Instance.GameTimeScale(1);
    }
    
    /// <summary>
    /// Works like CheckBuy without the unlock check. It returns the first hint in TipManager's
    /// order with an unmet condition, or null.
    /// </summary>
    private TipsInfo EnterFisrtTip()
    {
        TipsInfo result = null;
        var tipInfos = TipManager.Instance.GetNowMissionAllTipsInfo(m_MissionId);
        if (tipInfos!=null)
        {
            for (int i = 0; i < tipInfos.Count; i++)
            {
                if (IsCanBuy(tipInfos[i].ID))
                {
                    result = tipInfos[i];
                    break;
                }
            }
        }

        return result;
    }
    
    /// <summary>
    /// Buys the hint that EnterFisrtTip offers. For example, 10 gold against a price of 3 leaves 7;
    /// the unlock is then saved and ShowTyep picks the panel again. Too little gold opens the shop
    /// prompt, and with no hint on offer nothing happens.
    /// </summary>
    public void OnBtnBuyPuzzles()
    {
        
        var info = EnterFisrtTip();
        if (info!=null)
        {
            //检测是否金额够
            var goldCost = info.UseGold;
            if (GameDataManager.Gold >= goldCost)
            {
                //扣金币
                GameDataManager.Gold -= goldCost;
                
                //保存解锁
                SaveTipData(info.ID);
                //显示解锁的
                ShowTyep();
            }
            else
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).TipsGoShop();
            }
        }
    }
}
