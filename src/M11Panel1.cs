/*
 * Runs a three-stage shooting puzzle on a UI panel. In each stage a scope image shrinks on a
 * timer, then a bullet flies to the trigger, and the outcome depends on the item the cat holds or,
 * in the last stage, on whether the trigger is blocked. Update starts each stage's chain of
 * DOTween callbacks once, gated by isShoot, and isShootNumber selects the stage. Only a stage's
 * winning branch clears isShoot and advances isShootNumber. Btn_GiveItem sets isSelectItem from
 * the bag, Btn_insect pulls scene items into the bag while item 4 is held, and the Click handlers
 * steer the tiger through ReceiveMove.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class M11Panel1 : MonoBehaviour
{
    public GameObject Panel1;
    public GameObject Aimed;  //瞄准镜
    private RectTransform AimedRect;

    public GameObject Bullet; //子弹
    private RectTransform BulletRect;
    private Image BulletImage;

    public GameObject BulletFly;  //后续子弹
    private RectTransform BulletFlyRect;
    private Image BulletFlyImage;

    /// <summary>
    /// True while a stage's tween chain runs or after it ended without advancing; Update starts a
    /// new round only when it is false.
    /// </summary>
    private bool isShoot;
    /// <summary>
    /// Selects the stage Update runs next, 1, 2 or 3; Start sets 1 and the winning branches of
    /// stages 1 and 2 raise it.
    /// </summary>
    private int isShootNumber;  //哪次点击后的射击
    /// <summary>
    /// Anchored units added per frame while a move button is held; ReceiveMove applies it without
    /// Time.deltaTime, so speed follows the frame rate.
    /// </summary>
    private float moveSpeed = 5f; //滚动速度
    private bool isLeft, isRight;
    private Vector2 newPosition;
    /// <summary>
    /// Counts down from 3 in the third stage and is also the CountBullet index hidden after each
    /// shot, so four blocked shots (indices 3, 2, 1, 0) take it to -1 and win.
    /// </summary>
    private int CountBulletNumber = 3;  //第三关，点击瞄准次数
    /// <summary>
    /// Item number 1 to 8 last given by Btn_GiveItem, 0 when none; the bullet-landing branches read
    /// it to pick the outcome.
    /// </summary>
    private int isSelectItem;   //正在使用的道具
    public Image[] CatHand;  //猫的手部
    /// <summary>
    /// Indexed per item: item 1 uses 0, then 1 after the shot; item 2 uses 2 and 3; item 4 uses 4
    /// and 5; item 5 uses 6 and 7; item 6 uses 8 and 9; item 7 uses 10 and 11; item 8 uses 12 and
    /// 13; Btn_insect briefly shows 14, so at least 15 entries are needed.
    /// </summary>
    public Image[] CatItem;  //丢出去的道具
    public Image[] BackGround; //第一关、第二关的背景
    public Sprite[] BackGroundSprite; //第一关和第二关的Sprite
    public GameObject Cat;  //猫
    public GameObject CatPoisoning; //猫被毒死

    public GameObject FirstStage1;
    public GameObject FirstStage2; //第一关
    public GameObject SecondStage1;
    public GameObject SecondStage2; //第二关
    public GameObject ThirdStage1;
    public GameObject ThirdStage2; //第三关

    public GameObject M11Item5; //逛荡10
    public GameObject M11Item6; //钓竿
    public GameObject M11Item7; //糖
    public GameObject M11Item8; //钓饵
    private RectTransform M11Item5tRect;
    private RectTransform M11Item6tRect;
    private RectTransform M11Item7tRect;
    private RectTransform M11Item8tRect;

    public GameObject BtnGive;  //给予道具按钮
    /// <summary>
    /// Fixed start of the line that Btn_insect stretches to a scene item.
    /// </summary>
    public RectTransform Point1;
    public GameObject Line;   //连接线
    private RectTransform lineObjRT;
    private Image lineObjImg;

    /// <summary>
    /// Read only in stage 3, for isBlock, isTree and isStone; TriggerRect's anchored position is
    /// the bullet's target in every stage.
    /// </summary>
    public M11IsTrigger Trigger;
    public RectTransform TriggerRect;
    public Image[] BlockImage; //阻挡

    public GameObject SuccAnim;
    public GameObject FailAnim;

    public RectTransform TigerRect; //老虎

    public GameObject LeftButton;//向左移动
    public GameObject RightButton; //向右移动

    /// <summary>
    /// One image per remaining third-stage shot; CountBulletNumber starts at 3, so at least four
    /// are needed.
    /// </summary>
    public Image[] CountBullet; //第三关射击的次数

    /// <summary>
    /// The escape music plays while this panel is enabled, and normal music returns when it is
    /// disabled.
    /// </summary>
    private void OnEnable()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_escape);
    }
    private void OnDisable()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
    }
    void Start()
    {
        AimedRect = Aimed.GetComponent<RectTransform>();
        BulletRect = Bullet.GetComponent<RectTransform>();
        BulletImage = Bullet.GetComponent<Image>();
        BulletFlyRect = BulletFly.GetComponent<RectTransform>();
        BulletFlyImage = BulletFly.GetComponent<Image>(); 
        M11Item5tRect = M11Item5.GetComponent<RectTransform>();
        M11Item6tRect = M11Item6.GetComponent<RectTransform>();
        M11Item7tRect = M11Item7.GetComponent<RectTransform>();
        M11Item8tRect = M11Item8.GetComponent<RectTransform>();
        // With isShoot false by default, the first Update begins the stage 1 round.
        isShootNumber = 1;

        lineObjRT = Line.GetComponent<RectTransform>();
        // With this pivot, sizeDelta.x grows the line away from Point1 and the rotation set in
        // Btn_insect turns it around that end.
        lineObjRT.pivot = new Vector2(0f, 0.5f);  //设置左侧的点为起点
        lineObjRT.localScale = Vector3.one; //赋值时缩放不起作用，这里再设置一次
        lineObjImg = Line.GetComponent<Image>();
        lineObjImg.raycastTarget = false;  //不接收任何射线碰撞检测
        lineObjRT.SetParent(transform);
        // A zero size keeps the line invisible until Btn_insect gives it a length.
        lineObjRT.sizeDelta = Vector2.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is set before any tween starts, so later frames skip this block. After a
        // failing outcome it stays true and no further round begins.
        if (isShoot == false)
        {
            isShoot = true;

            if (isShootNumber == 1)   //第一次点击瞄准镜
            {
                // Stage 1: the scope shrinks linearly from its current scale to 0.3 over 15
                // seconds, and the shot fires when it completes.
                AimedRect.DOScale(new Vector3(0.3f, 0.3f, 1f), 15f).SetEase(Ease.Linear).OnComplete(() =>
               {
                   // Item 3 has already started the poisoning failure in Btn_GiveItem, so no shot
                   // is fired.
                   if (isSelectItem == 3) return;
                   // Raycasts on the loading background are on while the shot plays; the
                   // stage-advancing branch turns them off again.
                   UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                   BtnGive.SetActive(false);

                   SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
                   BulletImage.enabled = true;
                   // Both GameTimeScale and Time.timeScale go to 0.1; with DOTween's default
                   // scaled update, the 0.2-second bullet move below then lasts about two real
                   // seconds.
                   GameManager.Instance.GameTimeScale(0.1f);
                   Time.timeScale = 0.1f;
                   BulletRect.DOLocalMove(new Vector2(TriggerRect.anchoredPosition.x, TriggerRect.anchoredPosition.y), 0.2f).OnComplete(() =>
                        {
                            BulletImage.enabled = false;
                            // Any held item with no outcome of its own fails as no item does.
                            if (isSelectItem != 1 && isSelectItem != 2)  //没有道具射击后失败
                            {
                                // FailAnim shows over the still active panel, and isShoot stays
                                // true, so no further shot starts.
                                FailAnim.SetActive(true);
                            }
                            else if (isSelectItem == 1)  //逛荡10射击后恢复逛荡
                            {
                                // Item 1 swaps its held image for its after-shot image, then hides
                                // the panel and fails 0.1 seconds later.
                                CatItem[0].enabled = false;
                                CatItem[1].enabled = true;
                                CoroutineManager.Instance.DelayStart(0.1f, () =>
                                {
                                    Panel1.SetActive(false);
                                    FailAnim.SetActive(true);
                                });
                            }
                            else if (isSelectItem == 2) //钓竿
                            {
                                // Item 2 is the only stage-1 winner: its after-shot image and the
                                // flying bullet show while the bullet moves to (400, 250) in 0.1
                                // seconds.
                                CatItem[2].enabled = false;
                                CatItem[3].enabled = true;
                                BulletFlyImage.enabled = true;
                                BulletFlyRect.DOLocalMove(new Vector2(400, 250), 0.1f).OnComplete(() =>
                                 {
                                     // Normal time and input are restored before stage 2 is set
                                     // up.
                                     GameManager.Instance.GameTimeScale(1f);
                                     UIRoot.Instance.m_LoadingBg.raycastTarget = false;

                                     BtnGive.SetActive(true);

                                     BulletFlyImage.enabled = false;
                                     // Parks the flying bullet back at (20, 40) almost at once,
                                     // ready for stage 2's winning shot.
                                     BulletFlyRect.DOLocalMove(new Vector2(20, 40), 0.01f);
                                     CatItem[3].enabled = false;
                                     // The given item is used up; stage 2 starts with no item,
                                     // which fails if shot.
                                     isSelectItem = 0;

                                     // Clearing isShoot with isShootNumber at 2 makes the next
                                     // Update start the stage 2 round.
                                     isShoot = false;
                                     isShootNumber = 2;
                                     FirstStage1.SetActive(false);
                                     FirstStage2.SetActive(false);
                                     SecondStage1.SetActive(true);
                                     SecondStage2.SetActive(true);
                                     // These 0.01-second tweens reset the scope and bullet to
                                     // their start states, so the next shrink runs from 1.3 to
                                     // 0.3.
                                     AimedRect.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.01f);
                                     BulletRect.DOLocalMove(new Vector2(0, -450), 0.01f);
                                     // Slides the four collectable items to their stage-2
                                     // positions, where Btn_insect can pull them.
                                     M11Item5tRect.DOLocalMove(new Vector2(-90, 170), 0.5f);
                                     M11Item6tRect.DOLocalMove(new Vector2(-205, 180), 0.5f);
                                     M11Item7tRect.DOLocalMove(new Vector2(-240, 100), 0.5f);
                                     M11Item8tRect.DOLocalMove(new Vector2(-145, 120), 0.5f);
                                 });
                            }
                        });
               });

            }
            else if (isShootNumber == 2) //第二次点击瞄准镜
            {
                // Stage 2 repeats the shot with a 10-second shrink; here the time scale is set
                // only through GameManager.
                AimedRect.DOScale(new Vector3(0.3f, 0.3f, 1f), 10f).SetEase(Ease.Linear).OnComplete(() =>
                 {
                     // With item 3 held, the shot is skipped, as in stage 1.
                     if (isSelectItem != 3)
                     {
                         UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                         BtnGive.SetActive(false);

                         BulletImage.enabled = true;
                         GameManager.Instance.GameTimeScale(0.1f);
                         SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
                         BulletRect.DOLocalMove(new Vector2(TriggerRect.anchoredPosition.x, TriggerRect.anchoredPosition.y), 0.2f).OnComplete(() =>
                         {
                             BulletImage.enabled = false;
                             // Any held item with no outcome of its own fails as no item does.
                             if (isSelectItem < 4)  //没有道具射击后失败
                             {
                                 // Values 0 to 2 reach this branch; item 3 never does because of
                                 // the check above.
                                 FailAnim.SetActive(true);
                             }
                             else if (isSelectItem == 4)
                             {
                                 // Items 4, 5, 7 and 8 each show their after-shot image, then hide
                                 // the panel and fail 0.1 seconds later.
                                 CatItem[4].enabled = false;
                                 CatItem[5].enabled = true;
                                 CoroutineManager.Instance.DelayStart(0.1f, () =>
                                 {
                                     Panel1.SetActive(false);
                                     FailAnim.SetActive(true);
                                 });
                             }
                             else if (isSelectItem == 5)
                             {
                                CatItem[6].enabled = false;
                                CatItem[7].enabled = true;
                                 CoroutineManager.Instance.DelayStart(0.1f, () =>
                                 {
                                     Panel1.SetActive(false);
                                     FailAnim.SetActive(true);
                                 });
                             }
                             else if (isSelectItem == 7)
                             {
                                CatItem[10].enabled = false;
                                CatItem[11].enabled = true;
                                 CoroutineManager.Instance.DelayStart(0.1f, () =>
                                 {
                                     Panel1.SetActive(false);
                                     FailAnim.SetActive(true);
                                 });
                             }
                             else if (isSelectItem == 8)
                             {
                                 CatItem[12].enabled = false;
                                 CatItem[13].enabled = true;
                                 CoroutineManager.Instance.DelayStart(0.1f, () =>
                                 {
                                     Panel1.SetActive(false);
                                     FailAnim.SetActive(true);
                                 });
                             }
                             else if (isSelectItem == 6)
                             {
                                // Item 6 alone wins stage 2, with the same flying-bullet sequence
                                // that item 2 uses in stage 1.
                                CatItem[8].enabled = false;
                                CatItem[9].enabled = true;
                                BulletFlyImage.enabled = true;
                                BulletFlyRect.DOLocalMove(new Vector2(400, 250), 0.1f).OnComplete(() =>
                                 {
                                     GameManager.Instance.GameTimeScale(1f);
                                     UIRoot.Instance.m_LoadingBg.raycastTarget = false;
                                     BulletRect.DOLocalMove(new Vector2(0, -450), 0.01f);

                                     BulletFlyImage.enabled = false;
                                     CatItem[9].enabled = false;
                                     isSelectItem = 0;

                                     isShoot = false;
                                     // Advancing to stage 3 while isShoot is false lets the next
                                     // Update start it.
                                     isShootNumber = 3;
                                     SecondStage1.SetActive(false);
                                     SecondStage2.SetActive(false);
                                     // The collectables are removed for stage 3; this branch does
                                     // not show BtnGive again.
                                     M11Item5.SetActive(false);
                                     M11Item6.SetActive(false);
                                     M11Item7.SetActive(false);
                                     M11Item8.SetActive(false);

                                     ThirdStage1.SetActive(true);
                                     ThirdStage2.SetActive(true);
                                     LeftButton.SetActive(true);
                                     RightButton.SetActive(true);
                                     // Every shot-counter image is shown; the landing branch hides
                                     // one per shot.
                                     for (int i = 0; i < CountBullet.Length; i++)
                                     {
                                         CountBullet[i].enabled = true;
                                     }
                                     AimedRect.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.01f);
                                 });
                             }
                         });
                     }
                 });
            }
            else if (isShootNumber == 3)
            {
                // Stage 3 shrinks the scope over 8 seconds and fires whatever item is held.
                AimedRect.DOScale(new Vector3(0.3f, 0.3f, 1f), 8f).SetEase(Ease.Linear).OnComplete(() =>
                {

                    BulletImage.enabled = true;
                    GameManager.Instance.GameTimeScale(0.1f);
                    // Only the move buttons' images are hidden while the shot plays; the blocked
                    // branch shows them again.
                    LeftButton.GetComponent<Image>().enabled = false;
                    RightButton.GetComponent<Image>().enabled = false;

                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
                    BulletRect.DOLocalMove(new Vector2(TriggerRect.anchoredPosition.x, TriggerRect.anchoredPosition.y), 0.3f).OnComplete(() =>
                       {
                           BulletImage.enabled = false;
                           // The guard keeps the index in range; the counter is 3, 2, 1 or 0 while
                           // a round is live.
                           if (CountBulletNumber >= 0)
                           {
                               CountBullet[CountBulletNumber].enabled = false;
                           }
                           // A shot the trigger reports as blocked counts toward the win; isTree
                           // or isStone picks the block image, and if neither is set, none shows.
                           if (Trigger.isBlock == true)
                           {
                               if (Trigger.isTree == true)
                               {
                                   BlockImage[0].enabled = true;
                               }
                               else if (Trigger.isStone == true)
                               {
                                   BlockImage[1].enabled = true;
                               }
                               AimedRect.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.01f);
                               BulletRect.DOLocalMove(new Vector2(0, -450), 0.01f);
                               GameManager.Instance.GameTimeScale(1f);
                               LeftButton.GetComponent<Image>().enabled = true;
                               RightButton.GetComponent<Image>().enabled = true;
                               // Trace: starting at 3, four blocked shots hide indices 3 down to 0
                               // and lower the counter to -1, which the next check turns into
                               // success.
                               if (CountBulletNumber >= 0)
                               {
                                   isShoot = false;
                                   CountBulletNumber--;
                               }
                               if (CountBulletNumber < 0)
                               {
                                   Panel1.SetActive(false);
                                   SuccAnim.SetActive(true);
                               }
                           }
                           else if (Trigger.isBlock == false)
                           {
                               Panel1.SetActive(false);
                               FailAnim.SetActive(true);
                           }

                       });
                });
            }
        }
        // Movement runs every frame, apart from the shot flow; isLeft would win if both flags were
        // set, though the Click handlers never set both.
        if (isLeft)
        {
            ReceiveMove(-moveSpeed);
        }
        else if (isRight)
        {
            ReceiveMove(moveSpeed);
        }
    }

    /// <summary>
    /// Checks the bag's selected item against CatM11Item1 to CatM11Item8 in order and acts on the
    /// first match only; with none selected, nothing changes. The matched item is deleted from the
    /// bag, its number stored in isSelectItem, the hand swapped to its holding image and every
    /// CatItem image cleared before the item's own image shows.
    /// </summary>
    public void Btn_GiveItem()
    {
        var Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

        if (Bag.IsSelect("CatM11Item1"))
        {
            Bag.DeleteItem("CatM11Item1");
            isSelectItem = 1;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[0].enabled = true;
        }
        else if (Bag.IsSelect("CatM11Item2"))
        {
            Bag.DeleteItem("CatM11Item2");
            isSelectItem = 2;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[2].enabled = true;
            // Items 2, 4 and 6 record a one-time operation flag the first time they are given.
            if (GameDataManager.GetOperation("UseCatM11Item2") == false)
            {
                GameDataManager.SetOperation("UseCatM11Item2");
            }
        }
        else if (Bag.IsSelect("CatM11Item3"))
        {
            // Item 3 shows no held image. It swaps the cat for the poisoning object, and one
            // second later it restores normal music, deactivates this object and calls
            // Window_Result.Fail with 17.
            Bag.DeleteItem("CatM11Item3");
            isSelectItem = 3;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            Cat.SetActive(false);
            CatPoisoning.SetActive(true);
            CoroutineManager.Instance.DelayStart(1f, () =>
             {
                 SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
                 gameObject.SetActive(false);
                 Window_Result.Fail(17);

                 // The M11Poisoning setting is saved as "1" only when it reads false.
                 if (GameDataManager.GetSetttingData("M11Poisoning", false) == false)
                 {
                     GameDataManager.SaveSetting("M11Poisoning", "1");
                 }
             });
        }
        else if (Bag.IsSelect("CatM11Item4"))
        {
            Bag.DeleteItem("CatM11Item4");
            isSelectItem = 4;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[4].enabled = true;
            if (GameDataManager.GetOperation("UseCatM11Item4") == false)
            {
                GameDataManager.SetOperation("UseCatM11Item4");
            }
        }
        else if (Bag.IsSelect("CatM11Item5"))
        {
            Bag.DeleteItem("CatM11Item5");
            isSelectItem = 5;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[6].enabled = true;
        }
        else if (Bag.IsSelect("CatM11Item6"))
        {
            Bag.DeleteItem("CatM11Item6");
            isSelectItem = 6;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[8].enabled = true;
            if (GameDataManager.GetOperation("UseCatM11Item6") == false)
            {
                GameDataManager.SetOperation("UseCatM11Item6");
            }
        }
        else if (Bag.IsSelect("CatM11Item7"))
        {
            Bag.DeleteItem("CatM11Item7");
            isSelectItem = 7;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[10].enabled = true;
        }
        else if (Bag.IsSelect("CatM11Item8"))
        {
            Bag.DeleteItem("CatM11Item8");
            isSelectItem = 8;
            CatHand[0].enabled = false;
            CatHand[1].enabled = true;
            for (int i = 0; i < CatItem.Length; i++)
            {
                CatItem[i].enabled = false;
            }
            CatItem[12].enabled = true;
        }
    }

    /// <summary>
    /// Acts only while item 4 is held, and x from 0 to 3 picks M11Item5 to M11Item8; any other x
    /// does nothing. It shows CatItem[14] and stretches the line from Point1 to the chosen item.
    /// After 0.1 seconds it hides that image and the item and adds the matching CatM11Item to the
    /// bag.
    /// </summary>
    public void Btn_insect(int x)   //使用昆虫
    {
        var Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // isSelectItem is not cleared here, so all four items can be pulled one after another
        // while item 4 stays held.
        if (isSelectItem == 4)
        {
            if (x == 0)
            {
                CatItem[14].enabled = true;
                lineObjRT.position = Point1.position;
                // Length comes from the anchored-position distance and angle from the world-space
                // direction; a direction of (3, 3) gives Atan2 45 degrees. Height is fixed at 15.
                Vector3 dir = M11Item5tRect.position - Point1.position;
                lineObjRT.sizeDelta = new Vector2(Vector2.Distance(M11Item5tRect.anchoredPosition, Point1.anchoredPosition), 15);
                float angel = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                lineObjRT.localRotation = Quaternion.Euler(0f, 0f, angel);
                CoroutineManager.Instance.DelayStart(0.1f, () =>
                  {
                      CatItem[14].enabled = false;
                      M11Item5.SetActive(false);
                      Bag.GetItem(GameDataManager.GetItemInfo("CatM11Item5"), false);
                  });
            }
            else if (x == 1)
            {
                CatItem[14].enabled = true;
                lineObjRT.position = Point1.position;
                Vector3 dir = M11Item6tRect.position - Point1.position;
                lineObjRT.sizeDelta = new Vector2(Vector2.Distance(M11Item6tRect.anchoredPosition, Point1.anchoredPosition), 15);
                float angel = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                lineObjRT.localRotation = Quaternion.Euler(0f, 0f, angel);
                CoroutineManager.Instance.DelayStart(0.1f, () =>
                  {
                      CatItem[14].enabled = false;
                      M11Item6.SetActive(false);
                      Bag.GetItem(GameDataManager.GetItemInfo("CatM11Item6"), false);
                      // Only pulling M11Item6 records an operation flag, and only once.
                      if (GameDataManager.GetOperation("GetCatM11Item6") == false)
                      {
                          GameDataManager.SetOperation("GetCatM11Item6");
                      }
                  });


            }
            else if (x == 2)
            {
                CatItem[14].enabled = true;
                lineObjRT.position = Point1.position;
                Vector3 dir = M11Item7tRect.position - Point1.position;
                lineObjRT.sizeDelta = new Vector2(Vector2.Distance(M11Item7tRect.anchoredPosition, Point1.anchoredPosition), 15);
                float angel = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                lineObjRT.localRotation = Quaternion.Euler(0f, 0f, angel);
                CoroutineManager.Instance.DelayStart(0.1f, () =>
                  {
                      CatItem[14].enabled = false;
                      M11Item7.SetActive(false);
                      Bag.GetItem(GameDataManager.GetItemInfo("CatM11Item7"), false);
                  });
            }
            else if (x == 3)
            {
                CatItem[14].enabled = true;
                lineObjRT.position = Point1.position;
                Vector3 dir = M11Item8tRect.position - Point1.position;
                lineObjRT.sizeDelta = new Vector2(Vector2.Distance(M11Item8tRect.anchoredPosition, Point1.anchoredPosition), 15);
                float angel = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                lineObjRT.localRotation = Quaternion.Euler(0f, 0f, angel);
                CoroutineManager.Instance.DelayStart(0.1f, () =>
                  {
                      CatItem[14].enabled = false;
                      M11Item8.SetActive(false);
                      Bag.GetItem(GameDataManager.GetItemInfo("CatM11Item8"), false);
                  });
            }
        }
    }

    /// <summary>
    /// Shifts the tiger's anchored x by the step and rejects any step that would leave -73 to 160,
    /// keeping the old x rather than clamping: from x = 158, a +5 step gives 163, so the tiger
    /// stays at 158. The parameter hides the moveSpeed field.
    /// </summary>
    public void ReceiveMove(float moveSpeed)
    {
        newPosition = TigerRect.anchoredPosition;
        newPosition.x += moveSpeed;
        if (newPosition.x > 160f || newPosition.x < -73f)
        {
            newPosition.x = TigerRect.anchoredPosition.x;
        }
        TigerRect.anchoredPosition = newPosition;
    }
    /// <summary>
    /// Each Down handler sets one direction and clears the other, so at most one flag is ever true.
    /// </summary>
    public void ClickLeftDown()
    {
        isLeft = true;
        isRight = false;
    }

    /// <summary>
    /// Either Up handler clears both flags, whichever button was pressed.
    /// </summary>
    public void ClickLeftUp()
    {
        isLeft = false;
        isRight = false;
    }
    public void ClickRightDown()
    {
        isRight = true;
        isLeft = false;
    }

    public void ClickRightUp()
    {
        isRight = false;
        isLeft = false;
    }
}
