/*
 * Pause screen that freezes game time and swaps the banner ad for the clue ad while open, then
 * reverses both on close.
 */
using UnityEngine;
using UnityEngine.UI;


public class Window_Pause : WindowBase
{
    public Text title;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
    }

    public override void Open()
    {
        base.Open();
        GameManager.Instance.GameTimeScale(0);
        AdManager.Instance.HideBannerAd();
        AdManager.Instance.ShowClueAd(false);
        title.text = LanguageManager.Instance.GetText("141");
        // A pending rating flag is consumed once: after 1.5 seconds it marks the game as rated,
        // adds 2 gold and refreshes the store if that window exists.
        if (GameDataManager.IsAppriseLoading)
        {
            GameDataManager.IsAppriseLoading = false;
            CoroutineManager.Instance.DelayStart(1.5f, ()=>
            {
                Debug.Log("评价等待结束");
                GameDataManager.IsApprise = true;
                GameDataManager.Gold += 2;
                var store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
                if (store != null)
                {
                    store.RefreshGoldCount();
                    store.ShowOrHiddenLikeButton();
                }
            });
        }
    }


    public override void Close()
    {
        base.Close();
        // Undoes Open: the time scale goes back to 1, the clue ad is hidden and the banner is
        // shown again.
        GameManager.Instance.GameTimeScale(1);
        AdManager.Instance.HideClueAd();
        AdManager.Instance.ShowBannerAd(false);
    }
}
