/*
 * Runs a two-step aiming minigame. After the hunter walks in, a horizontal line sweeps while the
 * van shakes. The first shoot click freezes that line and starts a vertical sweep, and the second
 * click freezes the vertical line and tests where the two lines cross. ShootNumber holds the step:
 * -1 before the walk-in ends, 0 during the horizontal sweep, 1 during the vertical sweep and 2
 * after the shot, so clicks in other steps do nothing. Hitting box 3 or 4 brings the hunter back
 * and shows the close-up buttons. Every other hit, a miss, or letting either sweep run out ends in
 * a Window_Result.Fail call.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class M16Panel1 : MonoBehaviour {

    public RectTransform Hunter;
    public RectTransform Van;
    public RectTransform Horizontal;
    public RectTransform Vertical;
    public RectTransform[] ShootPos;
    public GameObject BtnShoot;
    public GameObject[] ShootEffect;
    public GameObject[] BtnCloseUp;

    /// <summary>
    /// Both are set only by the hit test in the second shoot click, and neither is ever reset.
    /// isShootWhere keeps the index of the ShootPos box that counted and is read only when isShoot
    /// is true.
    /// </summary>
    private bool isShoot;
    private int isShootWhere = -1;
    private int ShootNumber = -1;

    private void Start()
    {

        // The 2s walk-in must finish before shooting is possible, because ShootNumber stays -1
        // until this callback sets it to 0.
        Hunter.DOLocalMove(new Vector3(155f, 120f, 0f), 2f).OnComplete(() =>
        {
            ShootNumber = 0;
            BtnShoot.SetActive(true);
            Hunter.gameObject.SetActive(false);
            // Sixteen yoyo loops of a 1s shake keep the van trembling for about 16s, longer than
            // the 10s horizontal sweep; the Van.DOComplete calls end the shake early.
            Van.DOShakePosition(1f, 1f, 15, 30f).SetEase(Ease.Linear).SetLoops(16, LoopType.Yoyo);
            Horizontal.gameObject.SetActive(true);
            // Moving to local y 600 over 5s with 2 yoyo loops goes up and back in 10s. This
            // completion, and so the escape failure, runs only if the first shoot click has not
            // paused the tween.
            Horizontal.DOLocalMoveY(600,5f).SetLoops(2,LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(() =>
            {
                Horizontal.gameObject.SetActive(false);
                Van.DOComplete();
                // Every failure branch in this class turns on raycasting for the loading
                // background before its delay or drive-off; the success branches for boxes 3 and 4
                // leave it unchanged.
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_CarStart);
                Van.DOLocalMoveX(600, 1f).OnComplete(()=> {
                    Window_Result.Fail(20);
                    // The M16Escape setting is written as "1" only the first time this ending is
                    // reached.
                    if (!GameDataManager.GetSetttingData("M16Escape", false))
                    {
                        GameDataManager.SaveSetting("M16Escape", "1");
                    }
                });
            });
           
        });

    }

    public void Btn_ClickShoot()
    {
        if (ShootNumber == 0)
        {
            // Pausing the tween, rather than letting it run, keeps the horizontal line where the
            // player stopped it. While paused, its completion callback and the escape failure
            // never run.
            Horizontal.DOPause();
            ShootNumber = 1;
            Vertical.gameObject.SetActive(true);
           
            // Local x 320 with 2 yoyo loops sweeps out and back in 6s. If the second click doesn't
            // come in time, this callback drives the van off just as the horizontal timeout does.
            Vertical.DOLocalMoveX(320,3f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(() =>
            {
                Horizontal.gameObject.SetActive(false);
            Vertical.gameObject.SetActive(false);
                Van.DOComplete();
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_CarStart);
                Van.DOLocalMoveX(600, 1f).OnComplete(() => {
                    Window_Result.Fail(20);
                    if (!GameDataManager.GetSetttingData("M16Escape", false))
                    {
                        GameDataManager.SaveSetting("M16Escape", "1");
                    }
                });
            });
        }
        else if(ShootNumber == 1)
        {

            // The frozen lines become two segments: the horizontal one spans x -320 to 320 at its
            // y, and the vertical one spans y 568 to -568 at its x. Inter returns the point where
            // they cross.
            Vertical.DOPause();
            BtnShoot.SetActive(false);
            Vector2 P1 = new Vector2(-320, Horizontal.anchoredPosition.y);
            Vector2 P2 = new Vector2(320, Horizontal.anchoredPosition.y);
            Vector2 P3 = new Vector2(Vertical.anchoredPosition.x, 568);
            Vector2 P4 = new Vector2(Vertical.anchoredPosition.x, -568);
            Vector2 CrossPos = Inter(P1, P2, P3, P4);
            // Setting the step to 2 here makes later clicks fall through both branches. The lines
            // are hidden only after 0.2s, so they stay visible briefly at the shot.
            ShootNumber = 2;
            CoroutineManager.Instance.DelayStart(0.2f, () =>
            {
                Horizontal.gameObject.SetActive(false);
                Vertical.gameObject.SetActive(false);
            });

            // Each ShootPos box is tested as a rectangle centred on its anchoredPosition, reaching
            // half its rect width and height each way, with the edges excluded. Among boxes 0 to 5
            // the last match wins, so a cross inside both 1 and 5 gives 5. This needs at least
            // seven ShootPos entries.
            if (ShootPos[0].anchoredPosition.x - (ShootPos[0].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[0].anchoredPosition.x + (ShootPos[0].rect.width / 2))
            {
                if (ShootPos[0].anchoredPosition.y - (ShootPos[0].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[0].anchoredPosition.y + (ShootPos[0].rect.height / 2))
                {
                    isShoot = true;
                    isShootWhere = 0;
                }
            }
            if (ShootPos[1].anchoredPosition.x - (ShootPos[1].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[1].anchoredPosition.x + (ShootPos[1].rect.width / 2))
            {
                if (ShootPos[1].anchoredPosition.y - (ShootPos[1].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[1].anchoredPosition.y + (ShootPos[1].rect.height / 2))
                {
                    isShoot = true;
                    isShootWhere = 1;
                }
            }

            if (ShootPos[2].anchoredPosition.x - (ShootPos[2].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[2].anchoredPosition.x + (ShootPos[2].rect.width / 2))
            {
                if (ShootPos[2].anchoredPosition.y - (ShootPos[2].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[2].anchoredPosition.y + (ShootPos[2].rect.height / 2))
                {
                    isShoot = true;
                    isShootWhere = 2;
                }
            }

            if (ShootPos[3].anchoredPosition.x - (ShootPos[3].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[3].anchoredPosition.x + (ShootPos[3].rect.width / 2))
            {
                if (ShootPos[3].anchoredPosition.y - (ShootPos[3].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[3].anchoredPosition.y + (ShootPos[3].rect.height / 2))
                {
                    isShoot = true;
                    isShootWhere = 3;
                }
            }

            if (ShootPos[4].anchoredPosition.x - (ShootPos[4].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[4].anchoredPosition.x + (ShootPos[4].rect.width / 2))
            {
                if (ShootPos[4].anchoredPosition.y - (ShootPos[4].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[4].anchoredPosition.y + (ShootPos[4].rect.height / 2))
                {
                    isShoot = true;
                    isShootWhere = 4;
                } 
            }

            if (ShootPos[5].anchoredPosition.x - (ShootPos[5].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[5].anchoredPosition.x + (ShootPos[5].rect.width / 2))
            {
                if (ShootPos[5].anchoredPosition.y - (ShootPos[5].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[5].anchoredPosition.y + (ShootPos[5].rect.height / 2))
                {
                    isShoot = true;
                    isShootWhere = 5;
                }
            }
            if (ShootPos[6].anchoredPosition.x - (ShootPos[6].rect.width / 2) < CrossPos.x && CrossPos.x < ShootPos[6].anchoredPosition.x + (ShootPos[6].rect.width / 2))
            {
                if (ShootPos[6].anchoredPosition.y - (ShootPos[6].rect.height / 2) < CrossPos.y && CrossPos.y < ShootPos[6].anchoredPosition.y + (ShootPos[6].rect.height / 2))
                {
                    // Box 6 counts only when no earlier box matched, so it has the lowest priority
                    // of all the targets.
                    if (!isShoot)
                    {
                        isShoot = true;
                        isShootWhere = 6;
                    }
                }
            }

            if (isShoot)
            {
                // Completing the van's tweens ends the shake at once, before any effect or
                // drive-off starts.
                Van.DOComplete();
                if (isShootWhere == 0)////////////爆炸
                {
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                    // Index 0 is the one hit with its own failure and no drive-off: effect 8 shows
                    // now, effect 9 and a second sound follow after 1s, then Fail(21) and the
                    // M16Explosion setting come after 2s.
                    ShootEffect[8].SetActive(true);
                    CoroutineManager.Instance.DelayStart(1f, () =>
                    {
                        ShootEffect[9].SetActive(true);
                    });
                    SoundManager.Instance.PlayEffect(SoundName.effect_M16Boom);
                    CoroutineManager.Instance.DelayStart(1f, () =>
                    {
                        SoundManager.Instance.PlayEffect(SoundName.effect_M8electricity);
                    });
                    CoroutineManager.Instance.DelayStart(2f, () =>
                    {
                        Window_Result.Fail(21);
                        if (!GameDataManager.GetSetttingData("M16Explosion", false))
                        {
                            GameDataManager.SaveSetting("M16Explosion", "1");
                        }
                    });
                }
                else if (isShootWhere == 1)//////////////左前长枪
                {
                    
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;

                    ShootEffect[0].SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
                    Van.DOLocalMoveX(600, 1f).OnComplete(() => {
                        Window_Result.Fail(20);
                        if (!GameDataManager.GetSetttingData("M16Escape", false))
                        {
                            GameDataManager.SaveSetting("M16Escape", "1");
                        }
                    });
                }
                else if (isShootWhere == 2)//////////////右前长枪
                {
                   
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;

                    ShootEffect[1].SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);

                    Van.DOLocalMoveX(600, 1f).OnComplete(() => {
                        Window_Result.Fail(20);
                        if (!GameDataManager.GetSetttingData("M16Escape", false))
                        {
                            GameDataManager.SaveSetting("M16Escape", "1");
                        }
                    });
                }
                else if (isShootWhere == 3)//////////////左后轮胎
                {
                    // Indices 3 and 4 are the only successes. They record M16ShootOK, swap effect
                    // 4 for 6 (or 5 for 7) and rotate the van to -3 or +3 degrees on z. The hunter
                    // then walks to local (450, 120) in 1.5s before all three close-up buttons
                    // show, which needs at least three BtnCloseUp entries.
                    if (!GameDataManager.GetOperation("M16ShootOK"))
                    {
                        GameDataManager.SetOperation("M16ShootOK");
                    }
                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
                    ShootEffect[4].SetActive(false);
                    Van.DOLocalRotate(new Vector3(0f, 0f, -3f), 0.1f);
                    ShootEffect[6].SetActive(true);
                    Hunter.gameObject.SetActive(true);
                    Hunter.DOLocalMove(new Vector3(450f, 120f, 0f), 1.5f).OnComplete(()=> {
                    BtnCloseUp[0].SetActive(true);
                    BtnCloseUp[1].SetActive(true);
                    BtnCloseUp[2].SetActive(true);
                    Hunter.gameObject.SetActive(false);
                });
                    
                }
                else if (isShootWhere == 4)//////////////右后轮胎
                {
                    if (!GameDataManager.GetOperation("M16ShootOK"))
                    {
                        GameDataManager.SetOperation("M16ShootOK");
                    }
                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);
                    ShootEffect[5].SetActive(false);
                    Van.DOLocalRotate(new Vector3(0f, 0f, 3f), 0.1f);
                    ShootEffect[7].SetActive(true);
                    Hunter.gameObject.SetActive(true);
                    Hunter.DOLocalMove(new Vector3(450f, 120f, 0f), 1.5f).OnComplete(() => {
                        BtnCloseUp[0].SetActive(true);
                        BtnCloseUp[1].SetActive(true);
                        BtnCloseUp[2].SetActive(true);
                        Hunter.gameObject.SetActive(false);
                    });
                }
                else if (isShootWhere == 5)////车头
                {
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;

                    // Effect 2 is placed at the cross point and then parented to the van, so it
                    // moves with the van as it drives off. SetParent keeps the world position by
                    // default.
                    ShootEffect[2].GetComponent<RectTransform>().anchoredPosition = CrossPos;
                    ShootEffect[2].transform.SetParent(Van);
                    ShootEffect[2].SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);

                    Van.DOLocalMoveX(600, 1f).OnComplete(() => {
                        Window_Result.Fail(20);
                        if (!GameDataManager.GetSetttingData("M16Escape", false))
                        {
                            GameDataManager.SaveSetting("M16Escape", "1");
                        }
                    });
                }
                else if(isShootWhere == 6)/////车尾
                {
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;

                    // Unlike index 5, effect 3 is only positioned at the cross point and stays
                    // under its current parent while the van leaves.
                    ShootEffect[3].GetComponent<RectTransform>().anchoredPosition = CrossPos;
                    ShootEffect[3].SetActive(true);
                    SoundManager.Instance.PlayEffect(SoundName.effect_M10M15shoot);

                    Van.DOLocalMoveX(600, 1f).OnComplete(() => {
                        Window_Result.Fail(20);
                        if (!GameDataManager.GetSetttingData("M16Escape", false))
                        {
                            GameDataManager.SaveSetting("M16Escape", "1");
                        }
                    });
                }

            }
            else
            {
                // A miss ends like the sweep timeouts: engine sound, a drive-off to local x 600
                // over 1s, then Fail(20).
                Van.DOComplete();
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                SoundManager.Instance.PlayEffect(SoundName.effect_CarStart);
                Van.DOLocalMoveX(600, 1f).OnComplete(() => {
                    Window_Result.Fail(20);
                    if (!GameDataManager.GetSetttingData("M16Escape", false))
                    {
                        GameDataManager.SaveSetting("M16Escape", "1");
                    }
                });
            }
        }
    }

    //叉乘
    float Cross(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        // This is the 2D cross product of the vectors p1→p2 and p3→p4. When both vectors start at
        // the same point, its absolute value is twice the area of the triangle they span.
        return (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
    }
    //计算面积
    float Area(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        // Using p1 as the start of both vectors gives twice the signed area of triangle p1 p2 p3.
        return Cross(p1, p2, p1, p3);
    }
    //绝对值得面积
    float fArea(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        return Mathf.Abs(Area(p1, p2, p3));
    }

    //求交点
    Vector2 Inter(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        // area1 and area2 scale with how far p3 and p4 lie from the line through p1 and p2, so
        // weighting p4 by area1 and p3 by area2 lands on the crossing point. For example,
        // horizontal y 100 and vertical x 50 give area1 = 640×468 = 299520 and area2 = 640×668 =
        // 427520, so x = 50 and y = (−568×299520 + 568×427520)/727040 = 100. For any horizontal y
        // between -568 and 568, the result is exactly (vertical x, horizontal y).
        float area1 = fArea(p1, p2, p3);
        float area2 = fArea(p1, p2, p4);
        float x = (p4.x * area1 + p3.x * area2) / (area1 + area2);
        float y = (p4.y * area1 + p3.y * area2) / (area1 + area2);
        return new Vector2(x, y);
    }
}
