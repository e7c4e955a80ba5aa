/*
 * Drives the cat stage of this level. Clicking the cat with a bag item selected gives that item,
 * mirrors the change on this panel and on Panel4's cat, and adds 1 to the cat body's drag.
 * ResultCat then lowers Panel4CatDrop over a time set by which of the two items were given. Only
 * giving both leads to success; any other combination shows the fail visuals and fails with code
 * 11.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class M8Panel3 : MonoBehaviour
{
    public GameObject Panel4;
    public GameObject CatDrop;
    public GameObject CatNoItem;
    public GameObject CatGiveItem;
    public GameObject[] Item;
    public GameObject Panel4CatDrop;
    public GameObject Panel4CatNoItem;
    public GameObject Panel4CatGiveItem;
    public GameObject[] Panel4Item;
    public Image FailImage;
    public GameObject Panel4CatFail;
    public GameObject Panel4CatSucces;
    public Rigidbody2D CatBody;
    /// <summary>
    /// [0] records that CatM8Item2 was given and [1] that CatM8Item3 was; ResultCat reads only
    /// these two flags.
    /// </summary>
    bool[] UseM8Item = new bool[2];
    /// <summary>
    /// Counts successful gives; reaching 2 records the M8GiveAllItem operation.
    /// </summary>
    int PutItem;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Because of the else-if, only one item is handled per click, and CatM8Item2 is checked first.
    /// A click with neither item selected changes nothing.
    /// </summary>
    public void Btn_ClickCat()
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (bag.IsSelect("CatM8Item2"))
        {
            bag.DeleteItem("CatM8Item2");
            Panel4CatGiveItem.SetActive(true);
            Panel4CatNoItem.SetActive(false);
            Panel4Item[2].SetActive(true);
            CatGiveItem.SetActive(true);
            CatNoItem.SetActive(false);
            Item[2].SetActive(true);
            // Each give raises the Rigidbody2D's linear drag by 1, so after both gives it is 2
            // above its starting value.
            CatBody.drag++;
            UseM8Item[0] = true;
            PutItem++;
        }
        else if (bag.IsSelect("CatM8Item3"))
        {
            bag.DeleteItem("CatM8Item3");
            Panel4CatGiveItem.SetActive(true);
            Panel4CatNoItem.SetActive(false);
            Panel4Item[0].SetActive(true);
            Panel4Item[1].SetActive(true);
            CatGiveItem.SetActive(true);
            Item[0].SetActive(true);
            Item[1].SetActive(true);
            CatNoItem.SetActive(false);
            CatBody.drag++;
            UseM8Item[1] = true;
            PutItem++;
        }
        if (PutItem >= 2)
        {
            if (!GameDataManager.GetOperation("M8GiveAllItem"))
            {
                GameDataManager.SetOperation("M8GiveAllItem");
            }
        }
    }
    /// <summary>
    /// Durations by the items given: both give a 7-second fall and then success, exactly one gives
    /// 5 seconds, and none gives 3 seconds. Each failure fades FailImage to full alpha over 1
    /// second, plays Panel4's DOTweenAnimation, and calls Fail(11) 2 seconds later.
    /// </summary>
    public void ResultCat()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        if (UseM8Item[0])
        {
            if (UseM8Item[1])
            {
                Panel4CatDrop.GetComponent<RectTransform>().DOLocalMove(new Vector2(0, -280), 7).SetEase(Ease.Linear).OnComplete(() =>
                  {
                      Panel4CatDrop.SetActive(false);
                      Panel4CatSucces.SetActive(true);

                      // Success is reported 2 seconds after the success image shows, and M8Success
                      // is recorded only the first time.
                      CoroutineManager.Instance.DelayStart(2f, () =>
                      {
                      if (!GameDataManager.GetOperation("M8Success"))
                          {
                              GameDataManager.SetOperation("M8Success");
                          }
                          Window_Result.Succ();
                      });
                  });
            }
            else
            {
                Panel4CatDrop.GetComponent<RectTransform>().DOLocalMove(new Vector2(0, -280), 5).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Panel4CatDrop.SetActive(false);
                    Panel4CatFail.SetActive(true);
                    FailImage.DOFade(1, 1);
                    Panel4.GetComponent<DOTweenAnimation>().DOPlay();

                    CoroutineManager.Instance.DelayStart(2f, () =>
                    {
                        Window_Result.Fail(11);
                        // M8CatDrop is saved as "1" after Fail(11), and only if it is not already
                        // set.
                        if (!GameDataManager.GetSetttingData("M8CatDrop", false))
                        {
                            GameDataManager.SaveSetting("M8CatDrop", "1");
                        }
                    });
                });
            }
        }
        else
        {
            if (UseM8Item[1])
            {
                Panel4CatDrop.GetComponent<RectTransform>().DOLocalMove(new Vector2(0, -280), 5).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Panel4CatDrop.SetActive(false);
                    Panel4CatFail.SetActive(true);
                    Panel4.GetComponent<DOTweenAnimation>().DOPlay();
                    FailImage.DOFade(1, 1);
                    CoroutineManager.Instance.DelayStart(2f, () =>
                    {
                        Window_Result.Fail(11);
                        if (!GameDataManager.GetSetttingData("M8CatDrop", false))
                        {
                            GameDataManager.SaveSetting("M8CatDrop", "1");
                        }
                    });
                });
            }
            else
            {

                Panel4CatDrop.GetComponent<RectTransform>().DOLocalMove(new Vector2(0, -280), 3).SetEase(Ease.Linear).OnComplete(() =>
                  {
                      Panel4CatDrop.SetActive(false);
                      Panel4CatFail.SetActive(true);
                      FailImage.DOFade(1, 1);
                      Panel4.GetComponent<DOTweenAnimation>().DOPlay();

                      CoroutineManager.Instance.DelayStart(2f, () =>
                      {
                          Window_Result.Fail(11);
                          if (!GameDataManager.GetSetttingData("M8CatDrop", false))
                          {
                              GameDataManager.SaveSetting("M8CatDrop", "1");
                          }
                      });
                  });
            }
        }
    }
}
