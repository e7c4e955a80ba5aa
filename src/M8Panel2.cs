/*
 * Runs the eagle stage of this level: the eagle tweens into place and becomes draggable, and then
 * every frame each of the six item slots the player has not picked is tested against the eagle's
 * position. A touch hides that item, swaps EagleMonth images, and plays a falling-cat run that
 * opens Panel3 and deactivates this panel. Btn_ClickProp marks slots as picked, which removes them
 * from that test and from NextPlay, where unpicked partner items fly off one by one before the
 * eagle leaves and the level fails. The isDrop flag links the two endings: Update sets it, and
 * NextPlay's flight callbacks check it before starting the fail flight.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class M8Panel2 : MonoBehaviour
{
    /// <summary>
    /// Hidden as soon as this panel starts.
    /// </summary>
    public GameObject Panel1;
    /// <summary>
    /// Activated when a drop sequence finishes, just before this panel deactivates itself.
    /// </summary>
    public GameObject Panel3;

    public RectTransform Eagle;
    /// <summary>
    /// Indexed by slot 0 to 5, so at least six entries are needed. Update hides Item[i] on a touch,
    /// and NextPlay flies Item[3], Item[4] and Item[5] away.
    /// </summary>
    public GameObject[] Item;
    /// <summary>
    /// The rects Update measures against the eagle for each slot. They must be in the same slot
    /// order as Item, with at least six entries.
    /// </summary>
    public RectTransform[] ItemRect;
    /// <summary>
    /// Update uses indices 0 to 3, so at least four entries are needed. Slots 0 and 3 turn [0] off
    /// and [1] on, slots 1 and 4 turn [2] on, and slots 2 and 5 turn [3] on.
    /// </summary>
    public GameObject[] EagleMonth;
    /// <summary>
    /// All of these are hidden when a drop starts, which leaves CatDrop as the only cat shown.
    /// </summary>
    public GameObject[] CatObjects;
    public GameObject CatDrop;

    /// <summary>
    /// One flag per slot, set only by Btn_ClickProp and never cleared here. A true entry removes
    /// the slot from Update's touch test and from NextPlay's fly-off chain.
    /// </summary>
    bool[] IsPick = new bool[6];
    /// <summary>
    /// Duration in seconds shared by every fly-off tween in NextPlay.
    /// </summary>
    float FlyTime = 3f;
    /// <summary>
    /// Latched true by the first touch in Update and never reset here. It stops later Update checks
    /// and keeps NextPlay's fly-off callbacks from starting the fail flight.
    /// </summary>
    bool isDrop;
    // Start is called before the first frame update
    void Start()
    {
        Panel1.SetActive(false);
        // The eagle cannot be dragged until this 3-second entry tween ends. Its completion turns
        // on the eagle's raycast, clears m_Init and then re-runs DragEagle's Init, and starts
        // Item[0]'s DOTweenAnimation.
        Eagle.DOLocalMove(new Vector2(0, 150), 3).OnComplete(() =>
        {
            Eagle.GetComponent<Image>().raycastTarget = true;
            Eagle.GetComponent<DragEagle>().m_Init = false;
            Eagle.GetComponent<DragEagle>().Init();
            Item[0].GetComponent<DOTweenAnimation>().DOPlay();

        });


    }

    // Update is called once per frame
    void Update()
    {
        // Each of the six slots follows the same rule: while its item is unpicked, coming within
        // 100 UI units of the eagle ends the scene. Slots are checked every frame until one fires,
        // so several may fire in one frame if items overlap.
        if (isDrop) return;
        if (!IsPick[0])
        {
            // Distance is measured between anchoredPosition values. Example: with the item at (0,
            // 0) and the eagle at (60, 80) the distance is exactly 100, which is not below 100, so
            // nothing happens. With the eagle at (60, 79) it is about 99.4, and the drop starts.
            if (Vector2.Distance(ItemRect[0].anchoredPosition, Eagle.anchoredPosition) < 100)
            {
                isDrop = true;
                // With its raycast off, the eagle stops receiving pointer events once the drop has
                // begun.
                Eagle.GetComponent<Image>().raycastTarget = false;
                Item[0].SetActive(false);
                EagleMonth[0].SetActive(false);
                EagleMonth[1].SetActive(true);
                for (int i = 0; i < CatObjects.Length; i++)
                {
                    CatObjects[i].SetActive(false);
                }
                CatDrop.SetActive(true);
                // The cat runs to its current x and y = -750 over 1.5 seconds. Only when that run
                // completes is Panel3 shown and this GameObject deactivated, which also stops
                // Update.
                CatDrop.GetComponent<Cat2>().CatRun(new Vector2(CatDrop.GetComponent<RectTransform>().anchoredPosition.x, -750), 1.5f, () =>
                {
                    Panel3.SetActive(true);
                    gameObject.SetActive(false);
                });
            }
        }
        if (!IsPick[1])
        {
            if (Vector2.Distance(ItemRect[1].anchoredPosition, Eagle.anchoredPosition) < 100)
            {
                isDrop = true;
                Eagle.GetComponent<Image>().raycastTarget = false;
                Item[1].SetActive(false);
                EagleMonth[2].SetActive(true);
                for (int i = 0; i < CatObjects.Length; i++)
                {
                    CatObjects[i].SetActive(false);
                }
                CatDrop.SetActive(true);
                CatDrop.GetComponent<Cat2>().CatRun(new Vector2(CatDrop.GetComponent<RectTransform>().anchoredPosition.x, -750), 1.5f, () =>
                {
                    Panel3.SetActive(true);
                    gameObject.SetActive(false);
                });
            }
        }
        if (!IsPick[2])
        {
            if (Vector2.Distance(ItemRect[2].anchoredPosition, Eagle.anchoredPosition) < 100)
            {
                isDrop = true;
                Eagle.GetComponent<Image>().raycastTarget = false;
                Item[2].SetActive(false);
                EagleMonth[3].SetActive(true);
                for (int i = 0; i < CatObjects.Length; i++)
                {
                    CatObjects[i].SetActive(false);
                }
                CatDrop.SetActive(true);
                CatDrop.GetComponent<Cat2>().CatRun(new Vector2(CatDrop.GetComponent<RectTransform>().anchoredPosition.x, -750), 1.5f, () =>
                {
                    Panel3.SetActive(true);
                    gameObject.SetActive(false);
                });
            }
        }
        if (!IsPick[3])
        {
            if (Vector2.Distance(ItemRect[3].anchoredPosition, Eagle.anchoredPosition) < 100)
            {
                isDrop = true;
                Eagle.GetComponent<Image>().raycastTarget = false;
                Item[3].SetActive(false);
                EagleMonth[0].SetActive(false);
                EagleMonth[1].SetActive(true);
                for (int i = 0; i < CatObjects.Length; i++)
                {
                    CatObjects[i].SetActive(false);
                }
                CatDrop.SetActive(true);
                CatDrop.GetComponent<Cat2>().CatRun(new Vector2(CatDrop.GetComponent<RectTransform>().anchoredPosition.x, -750), 1.5f, () =>
                {
                    // Slot 3 is the only slot that records the M8EagleLoosen operation, and it
                    // does so only the first time.
                    if (!GameDataManager.GetOperation("M8EagleLoosen"))
                    {
                        GameDataManager.SetOperation("M8EagleLoosen");
                    }
                    Panel3.SetActive(true);
                    gameObject.SetActive(false);
                });
            }
        }
        if (!IsPick[4])
        {
            if (Vector2.Distance(ItemRect[4].anchoredPosition, Eagle.anchoredPosition) < 100)
            {
                isDrop = true;
                Eagle.GetComponent<Image>().raycastTarget = false;
                Item[4].SetActive(false);
                EagleMonth[2].SetActive(true);
                for (int i = 0; i < CatObjects.Length; i++)
                {
                    CatObjects[i].SetActive(false);
                }
                CatDrop.SetActive(true);
                CatDrop.GetComponent<Cat2>().CatRun(new Vector2(CatDrop.GetComponent<RectTransform>().anchoredPosition.x, -750), 1.5f, () =>
                {
                    Panel3.SetActive(true);
                    gameObject.SetActive(false);
                });
            }
        }
        if (!IsPick[5])
        {
            if (Vector2.Distance(ItemRect[5].anchoredPosition, Eagle.anchoredPosition) < 100)
            {
                isDrop = true;
                Eagle.GetComponent<Image>().raycastTarget = false;
                Item[5].SetActive(false);
                EagleMonth[3].SetActive(true);
                for (int i = 0; i < CatObjects.Length; i++)
                {
                    CatObjects[i].SetActive(false);
                }
                CatDrop.SetActive(true);
                CatDrop.GetComponent<Cat2>().CatRun(new Vector2(CatDrop.GetComponent<RectTransform>().anchoredPosition.x, -750), 1.5f, () =>
                {
                    Panel3.SetActive(true);
                    gameObject.SetActive(false);

                });

            }
        }
    }
    /// <summary>
    /// Marks slot x as picked. x must be 0 to 5, because IsPick has six entries and any other index
    /// throws IndexOutOfRangeException. A pick made while NextPlay's chain is running still counts,
    /// because each fly-off callback re-reads IsPick.
    /// </summary>
    public void Btn_ClickProp(int x)
    {
        IsPick[x] = true;
    }
    /// <summary>
    /// Only IsPick[0..2] are read here. For each of those that is still false, its partner item (0
    /// to 3, 1 to 4, 2 to 5) flies off to (800, 400), and those flights run one after another, each
    /// taking FlyTime seconds. Once all three are picked or flown, the eagle leaves and the level
    /// fails with code 10.
    /// </summary>
    public void NextPlay()
    {
        // Nested tests walk slots 0, 1 and 2 in order. The first unpicked slot starts its
        // partner's flight, and the later slots are tested only inside that flight's completion
        // callback, so their state is read seconds later. Example with nothing picked: Item[3],
        // Item[4] and Item[5] each fly for 3 s, then the eagle leaves for 3 s, so Fail(10) comes
        // 12 seconds after the call.
        if (IsPick[0])
        {
            if (IsPick[1])
            {
                if (IsPick[2])
                {
                    // With slots 0 to 2 all picked, no item flies and the fail flight starts at
                    // once.
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                    Eagle.GetComponent<Image>().raycastTarget = false;
                    // Fail(10) is called before the M8EngleFly setting is saved as "1". The save
                    // happens only when GetSetttingData reports the setting as false.
                    Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                    {
                        Window_Result.Fail(10);
                        if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                        {
                            GameDataManager.SaveSetting("M8EngleFly", "1");
                        }
                    });
                }
                else
                {
                    if (!IsPick[2])
                    {
                        Item[5].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                        {
                            // If a touch in Update has already started the drop, the fail flight
                            // is skipped and the drop's own ending takes over.
                            if (!isDrop)
                            {
                                // Turning on the loading background's raycast target lets it
                                // receive pointer raycasts from here on, while the eagle stops
                                // receiving them.
                                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                Eagle.GetComponent<Image>().raycastTarget = false;
                                Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                {
                                    Window_Result.Fail(10);
                                    if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                    {
                                        GameDataManager.SaveSetting("M8EngleFly", "1");
                                    }
                                });
                            }
                        });
                    }
                }
            }
            else
            {
                if (!IsPick[1])
                {
                    // Slot 0 is picked but slot 1 is not, so Item[4] flies first and slot 2 is
                    // checked only once it lands. Example: if the player picks slot 2 during this
                    // 3-second flight, Item[5] never flies and the eagle leaves straight away.
                    Item[4].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                    {
                        if (IsPick[2])
                        {
                            if (!isDrop)
                            {
                                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                Eagle.GetComponent<Image>().raycastTarget = false;
                                Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                {
                                    Window_Result.Fail(10);
                                    if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                    {
                                        GameDataManager.SaveSetting("M8EngleFly", "1");
                                    }
                                });
                            }
                        }
                        else
                        {
                            if (!IsPick[2])
                            {
                                Item[5].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                                {
                                    if (!isDrop)
                                    {
                                        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                        Eagle.GetComponent<Image>().raycastTarget = false;
                                        Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                        {
                                            Window_Result.Fail(10);
                                            if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                            {
                                                GameDataManager.SaveSetting("M8EngleFly", "1");
                                            }
                                        });
                                    }
                                });
                            }
                        }
                    });
                }
            }
        }
        else
        {
            if (!IsPick[0])
            {
                // Slot 0 is unpicked, so Item[3] flies first, and slots 1 and 2 are both decided
                // after it lands.
                Item[3].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                {
                    if (IsPick[1])
                    {
                        if (IsPick[2])
                        {
                            if (!isDrop)
                            {
                                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                Eagle.GetComponent<Image>().raycastTarget = false;
                                Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                {
                                    Window_Result.Fail(10);
                                    if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                    {
                                        GameDataManager.SaveSetting("M8EngleFly", "1");
                                    }
                                });
                            }
                        }
                        else
                        {
                            if (!IsPick[2])
                            {
                                Item[5].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                                {
                                    if (!isDrop)
                                    {
                                        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                        Eagle.GetComponent<Image>().raycastTarget = false;
                                        Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                        {
                                            Window_Result.Fail(10);
                                            if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                            {
                                                GameDataManager.SaveSetting("M8EngleFly", "1");
                                            }
                                        });
                                    }
                                });
                            }
                        }
                    }
                    else
                    {
                        if (!IsPick[1])
                        {
                            // Same pattern one level deeper: Item[4] flies, and then slot 2
                            // decides whether Item[5] follows before the eagle's fail flight.
                            Item[4].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                            {
                                if (IsPick[2])
                                {
                                    if (!isDrop)
                                    {
                                        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                        Eagle.GetComponent<Image>().raycastTarget = false;
                                        Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                        {
                                            Window_Result.Fail(10);
                                            if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                            {
                                                GameDataManager.SaveSetting("M8EngleFly", "1");
                                            }
                                        });
                                    }
                                }
                                else if (!IsPick[2])
                                {
                                    Item[5].GetComponent<RectTransform>().DOLocalMove(new Vector3(800, 400, 0), FlyTime).OnComplete(() =>
                                    {
                                        // Each flight path ends the same way behind this isDrop
                                        // guard, so a touch in Update during the item flights
                                        // cancels the fail ending.
                                        if (!isDrop)
                                        {

                                            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                                            Eagle.GetComponent<Image>().raycastTarget = false;
                                            Eagle.DOLocalMove(new Vector2(-600, 450), FlyTime).OnComplete(() =>
                                            {
                                                Window_Result.Fail(10);
                                                if (!GameDataManager.GetSetttingData("M8EngleFly", false))
                                                {
                                                    GameDataManager.SaveSetting("M8EngleFly", "1");
                                                }
                                            });
                                        }
                                    });
                                }
                            });
                        }
                    }
                });
            }
        }
    }

}
