/*
 * Shows hint images for the current mission. Each hint is a step number starting at 1, and the
 * string mission index + "-" + step (for example "3-2") is both its sprite name and its unlock
 * key. Init reads a per-mission cost table once. Open shows an unlocked hint, or passes the
 * current step's cost to Window_CW's ShowWatchTip with a callback that records the unlock, shows
 * that hint and opens the window. ShowTip loads the image and sets the back arrow, the next arrow
 * and the next cost, while Btn_Next and Btn_Prev move between hints, with Btn_Next unlocking a
 * hint when needed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Window_Tips : WindowBase//线索界面
{
    public Image m_NextImage;
    public Image m_PrevImage;
    public Image m_TipImage;//提示图片
    public Image m_ConsumeSign;
    public Text m_ConsumeText;
    public RectTransform m_TipPicContent;
    public AspectRatioFitter m_AspectRatioFitter;
    
    //每个关卡解锁提示消耗的金币
    private int[][] m_TipConsume;
    private string m_TipName;
    private Sprite sprite;

    /// <summary>
    /// Step of the hint on screen; m_NowNext is the step the next arrow targets.
    /// </summary>
    private int m_NowShow = -1;
    private int m_NowNext = -1;
    private int m_NowStep = -1;
    private int m_MissionIndex = -1;



    
    public override void Init(WindowName Name)
    {
        base.Init(Name);
        //读取资源中的线索消耗信息
        TextAsset textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "TipConsume");
        //在读取的时候进行转换
        GameDatas gameDatas = JsonUtility.FromJson<GameDatas>(textAsset.text);
        // Example: an entry whose Texts[1] is "10;20;30" becomes {0, 10, 20, 30}, so step 2 costs
        // 20. Every part must parse as an int, or Init throws.
        m_TipConsume = new int[gameDatas.Infos.Length][];
       
        for (int i = 0; i < m_TipConsume.Length; i++)
        {
            string[] data = gameDatas.Infos[i].Texts[1].Split(';');
            m_TipConsume[i] = new int[data.Length + 1];
            m_TipConsume[i][0] = 0;//不存在的关卡，因为线索是从1开始的
            for (int j = 0;j< data.Length; j++)
            {
                //当前线索需要花费的金币
                m_TipConsume[i][j + 1] = int.Parse(data[j]);
            }
        }
    }

    /// <summary>
    /// 显示线索
    /// </summary>
    public override void Open()
    {
        // The enum value is the row index into m_TipConsume, so it must be below the number of
        // entries read in Init.
        m_MissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
        m_TipName = m_MissionIndex + "-";
        m_NowStep = MissionManager.Instance.m_MissionNow.m_StepNow;
        //当前任务解锁的线索下标 
         int[] MissionIndexs= GameDataManager.getMissionTipUnlock();
      //判断当前有没有购买过的线索
         if(MissionIndexs.Length>0)
        {
            //获取展示的是第几个线索，小于这个下标的表示已经解锁了
            int ShowNum= GameDataManager.GetMissionFirstTipIndex(MissionIndexs);
            //调用展示的函数
            ShowTip(MissionIndexs[ShowNum]);
            //说明第一个被购买了，隐藏左边的
            if (ShowNum==0)
            {
                // Overrides ShowTip, which enables the back arrow for any step above 1, when the
                // shown hint is the first entry of the unlocked list.
                m_PrevImage.enabled = false;
            }
            //打开线索界面 
            base.Open();
        }
        else
        {
            //调用购买线索的界面
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowWatchTip(m_TipConsume[m_MissionIndex][m_NowStep], delegate ()
            {
                //添加到线索的XML中，表示线索
                GameDataManager.SetUnlockTip(m_TipName + m_NowStep);
                //进行展示
                ShowTip(m_NowStep);
                // The window opens only inside this callback, so it stays closed unless Window_CW
                // invokes the callback.
                base.Open();
            });
        }
    }


    private void ShowTip(int index)
    {
        m_NowShow = index;
        Sprite sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, m_TipName + index);
        //设置图片
        m_TipImage.sprite = sprite;
        //设置宽高比
        m_AspectRatioFitter.aspectRatio = sprite.textureRect.width / sprite.textureRect.height;
        //左右按钮的显示与隐藏
        if (m_NowShow <= 1)
        {
            //不存在比游戏第一步更靠前的线索，左方向键消失
            m_PrevImage.enabled = false;
        }
        else
        {
            //如果显示的不是第一个，可以回退，所以显示左方向
            m_PrevImage.enabled = true;
        }
        //获取当前任务已经解锁的最小下标
        m_NowNext = GameDataManager.getMissionNextLockTipIndex(m_NowShow);
        //说明下一个线索没有解锁，并且不是最后
        if (m_NowNext == 0)
        {
            //这没有解锁的最下下表
            m_NowNext = GameDataManager.getMissionNextTipIndex(m_NowShow);
            // A zero result hides the next arrow and the cost.
            if (m_NowNext == 0)
            {
                //假如是最后6了，已经全解锁了
                this.m_NextImage.enabled = false;
                //当前关卡的线索都已经解锁了
                this.m_ConsumeText.enabled = false;
                this.m_ConsumeSign.enabled = false;
            }
            else
            {
                //判断下一个是不是也解锁了
                while (m_NowNext <= m_NowStep)
                {
                    //表示下一次解锁的线索刚好解了。
                    if (GameDataManager.IsUnlockTip(m_TipName + m_NowNext))
                    {
                        // The scan runs from the candidate up to the current step; the first
                        // unlocked hint it finds shows the arrow without a cost and returns, which
                        // skips the back-arrow check further down.
                        this.m_ConsumeText.enabled = false;
                        this.m_ConsumeSign.enabled = false;
                        this.m_NextImage.enabled = true;
                        //跳出循环
                        return;
                    }
                    else
                    {
                        m_NowNext++;
                    }
                }
                //如果不是游戏的当前步，可以继续跳
                if (m_NowShow < m_NowStep)
                {
                    // When the scan finds nothing, m_NowNext is past the current step; if the
                    // shown hint is below that step, the target is pulled back to it. Example:
                    // showing 1 at step 3 with hints 2 and 3 locked, the scan ends at 4 and the
                    // target becomes 3.
                    m_NowNext = m_NowStep;
                }
                //如果当前线索未被解锁，则展示下一个进度，且消息显示,
                if (GameDataManager.IsUnlockTip(m_TipName + m_NowNext))
                {
                    this.m_ConsumeText.enabled =false;
                    this.m_ConsumeSign.enabled = false;
                    this.m_NextImage.enabled = true;
                }
                else
                {
                    // The cost comes from the table Init filled; for example, step 3 of the
                    // example row shows X30.
                    this.m_ConsumeText.text = string.Format("X{0}", m_TipConsume[m_MissionIndex][m_NowNext]);
                    this.m_ConsumeText.enabled = true;
                    this.m_NextImage.enabled = true;
                    this.m_ConsumeSign.enabled = true;
                }

                //判断第一个是不是已经解锁
                int[] index1 = GameDataManager.getMissionTipUnlock();
                // index1 is the mission's unlocked list; when the shown hint is its first entry,
                // the back arrow is hidden, so going back stops there.
                if (m_NowShow == index1[0])
                {
                    //如果当前是解锁里面的第一个,则左边图片不展示，意味着最多回退到当前解锁的第一个。
                    m_PrevImage.enabled = false;
                }
            }
   
        }
        else
        {
            //下一个线索已经解锁
            this.m_ConsumeText.enabled = false;
            // A non-zero result from getMissionNextLockTipIndex shows the next arrow with no cost.
            this.m_ConsumeSign.enabled = false;
            this.m_NextImage.enabled = true;

        }

    }


    /// <summary>
    /// 右切换
    /// </summary>
    protected internal void Btn_Next()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        // Recomputed from m_NowShow instead of reusing the value ShowTip left.
        m_NowNext = GameDataManager.getMissionNextLockTipIndex(m_NowShow);

       //如果没有找到染回首最小下标
        if(m_NowNext==0)
        {
            //这没有解锁的最下下表
            m_NowNext = GameDataManager.getMissionNextTipIndex(m_NowShow);
            if (m_NowNext != 0)
            {
                //获取是否解锁
                if (GameDataManager.IsUnlockTip(m_TipName + m_NowNext))
                {
                    ShowTip(m_NowNext);
                }
                else
                {
                    // UnlockTip receives the key, the cost and true; on success the hint shows,
                    // and otherwise the window closes.
                    if (GameDataManager.UnlockTip(m_TipName + m_NowNext, m_TipConsume[m_MissionIndex] [m_NowNext], true))
                    {
                        ShowTip(m_NowNext);
                    }
                    else
                    {
                        //关闭界面回到游戏主界面.避免无序跳转.
                        this.Close();
                    }
                }
            }
            else
            {
                //位置右边按钮
                this.m_NextImage.enabled = false;
            }
        }
        else
        {
            ShowTip(m_NowNext);
        }
    }
    /// <summary>
    /// 左切换
    /// </summary>
    public void Btn_Prev()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        //从m_NowShow开始往最小的index搜寻
        int[] index = GameDataManager.getMissionTipUnlock();
        // Walks down from the step before the shown one and shows the first unlocked hint; step 0
        // is never tried. If no hint is unlocked, only the sound plays. Example: showing 4 with
        // hint 3 locked and hint 2 unlocked shows 2.
        for (int i = m_NowShow - 1; i > 0; i--)
        {
            if (GameDataManager.IsUnlockTip(m_TipName + i))
            {
                ShowTip(i);
                // When the shown hint is the first unlocked entry, the back arrow that ShowTip
                // enabled is hidden again.
                if (i == index[0])
                {
                    //如果当前是解锁里面的第一个,则左边图片不展示，意味着最多回退到当前解锁的第一个。
                    m_PrevImage.enabled = false;
                }
                return;
            }
        }
    }
}
