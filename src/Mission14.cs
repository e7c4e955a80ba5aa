/*
 * Puts item CatM14Item1 into the bag when the mission starts. Its public methods swap that item
 * for CatM14Item4, record the "M14Calendar" operation, and switch back to the normal background
 * music.
 */
using DG.Tweening;
using UnityEngine;

public class Mission14 : MissionBase
{
    void Start()
    {
        Window_Bag mWindow_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        mWindow_Bag.GetItem(GameDataManager.GetItemInfo("CatM14Item1"));
    }
    #region 更换钥匙
    public void ChangeItem()
    {
        Window_Bag mWindow_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        mWindow_Bag.DeleteItem("CatM14Item1");
        mWindow_Bag.GetItem(GameDataManager.GetItemInfo("CatM14Item4"));
    }
    #endregion
    #region 纪录操作按钮操作
    public void SaveM14Tip4()
    {
        // The check means the operation is written only the first time.
        if (!GameDataManager.GetOperation("M14Calendar"))
            GameDataManager.SetOperation("M14Calendar");
    }
    #endregion
    public void PlayNormalBGM()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
    }
}
