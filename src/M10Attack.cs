/*
 * Runs a turn-based fight between the tiger and the wild boar, drawn with UI images. Start shows a
 * skill button for each matching item in the bag, Btn_Skills picks a skill, and Btn_Attack plays
 * it with DOTween. The skill tween's completion callback calls WildBoarAttack for the boar's
 * reply, which hands the turn back to the player. Damage only changes the blood values and target
 * fill ratios and sets a bleeding flag; Update then eases each health bar toward its target and
 * detects a win or a loss. The fire, water, vines and harden flags carry skill effects from one
 * round to the next.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class M10Attack : MonoBehaviour
{
    public GameObject Tiger;
    public Image TigerHarden;
    Image TigerImage;
    RectTransform TigerRect;
    public Image TigerBar;
    public Text TigerBloodText;

    public GameObject WildBoar;
    /// <summary>
    /// Sprites shown on the boar: index 1 when it catches fire, 2 when it gets wet, 3 after skill 2
    /// hits it. The array needs at least four entries.
    /// </summary>
    public Sprite[] WildBoarState;
    /// <summary>
    /// Effect images by index: 0 is faded in by skill 1 and out when the vines end, 1 is moved by
    /// skill 3, 2 and 3 by skill 2, 4 by skill 4, 5 is shown while IsFire holds and 6 while IsWater
    /// holds. The array therefore needs at least seven entries.
    /// </summary>
    public Image[] WildBoarInjured;
    Image WildBoarImage;
    RectTransform WildBoarRect;
    public Image WildBoarBar;
    public Text WildBoarBloodText;

    public GameObject SkillsBottom;
    public Text SkillsIntroduce;
    public GameObject[] M_Skills;
    /// <summary>
    /// Indexed up to M_Skills.Length and by skill number, so it needs at least as many entries as
    /// M_Skills. M_Skills itself needs six.
    /// </summary>
    public Image[] M_SkillsBorder;
    public GameObject BtnAttack;
    public GameObject BtnSelectBoar;
    public GameObject BtnSkip;
    public Image WildBoarBloodImage;
    public Image Mask;

    /// <summary>
    /// The tiger starts at 38 on a 100-point scale, so its bar opens 0.38 full, while the boar
    /// starts full at 80 of 80. Once damage is dealt, the target values hold fill fractions (blood
    /// divided by scale), not blood points.
    /// </summary>
    float TigerNowBlood = 38;
    float TigerBarBlood = 100;
    /// <summary>
    /// This is the Lerp fraction applied each Update frame, so every frame closes half of the
    /// remaining gap between a bar and its target.
    /// </summary>
    float speed = 0.5f;
    float TigerNowTargetValue = 38;
    float WildBoarNowBlood = 80;
    float WildBoarBarBlood = 80;
    float WildBoarNowTargetValue = 80;

    /// <summary>
    /// Once skill 5 sets this, it stays on for the rest of the fight; only Victory clears it.
    /// </summary>
    bool IsTigerHarden;
    int selectNumber;
    bool IsTigerBleeding;
    bool IsWildBoarBleeding;
    /// <summary>
    /// Cleared when an attack starts and set again only inside WildBoarAttack, so Btn_Attack is
    /// ignored until the boar's reply has resolved.
    /// </summary>
    private  bool IsMyRound;
    private bool IsFire;
    private bool IsWater;
    private bool IsVines;
    private bool IsVictory;
    /// <summary>
    /// These two flags latch the end of the fight. isfail freezes the boar bar and makes the
    /// failure run only once. NotTrgerBleed stops the tiger-bar branch of Update after a victory,
    /// so any later tiger damage never reaches the fail check.
    /// </summary>
    bool isfail;
    bool NotTrgerBleed;

    /// <summary>
    /// Fight music plays while this object is active. The normal track returns when it is
    /// deactivated, which both the fail path and Victory's final callback do.
    /// </summary>
    private void OnEnable()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_Attack);
    }
    private void OnDisable()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
    }

    void Start()
    {
        IsMyRound = true;
        TigerBar.fillAmount = TigerNowBlood / TigerBarBlood;
        WildBoarBar.fillAmount = WildBoarNowBlood / WildBoarBarBlood;
        
        WildBoarImage = WildBoar.GetComponent<Image>();
        WildBoarRect = WildBoar.GetComponent<RectTransform>();
        TigerImage = Tiger.GetComponent<Image>();
        TigerRect = Tiger.GetComponent<RectTransform>();
       
        Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // Index 0 is left as set in the scene. Indices 1 to 5 are hidden, then each is shown only
        // if the bag holds its item: 1 CatM10Item2, 2 CatM10Item10, 3 CatM10Item9, 4 CatM10Item11,
        // 5 CatM10Item6.
        for (int i = 1; i < M_Skills.Length; i++)
        {
            M_Skills[i].SetActive(false);
        }
        if(Bag.ConatinsItem("CatM10Item2"))
        {
            M_Skills[1].SetActive(true);
        }
        if(Bag.ConatinsItem("CatM10Item10"))
        {
            M_Skills[2].SetActive(true);
        }
        if(Bag.ConatinsItem("CatM10Item9"))
        {
            M_Skills[3].SetActive(true);
        }
        if (Bag.ConatinsItem("CatM10Item11"))
        {
            M_Skills[4].SetActive(true);
        }
        if (Bag.ConatinsItem("CatM10Item6"))
        {
            M_Skills[5].SetActive(true);
        }
    }

    /// <summary>
    /// Highlights the chosen skill's border and stores the choice in selectNumber; nothing is spent
    /// until Btn_Attack. Every case shows the same attack, panel and target buttons and differs
    /// only in its description text key, so number must be 0 to 5. It does not check IsMyRound, so
    /// a skill can be picked during the boar's turn, but the attack still waits.
    /// </summary>
    public void Btn_Skills(int number)
    {
        for (int i = 0; i < M_Skills.Length; i++)
        {
            M_SkillsBorder[i].enabled = false;
        }
        M_SkillsBorder[number].enabled = true;

        selectNumber = number;
        switch (number)
        {
            case 0:
                SkillsIntroduce.text = LanguageManager.Instance.GetText("151");
                BtnAttack.SetActive(true);
                SkillsBottom.SetActive(true);
                BtnSelectBoar.SetActive(true);
                break;
            case 1:
                SkillsIntroduce.text = LanguageManager.Instance.GetText("152");
                BtnAttack.SetActive(true);
                SkillsBottom.SetActive(true);
                BtnSelectBoar.SetActive(true);
                break;
            case 2:
                SkillsIntroduce.text = LanguageManager.Instance.GetText("153");
                BtnAttack.SetActive(true);
                SkillsBottom.SetActive(true);
                BtnSelectBoar.SetActive(true);
                break;
            case 3:
                SkillsIntroduce.text = LanguageManager.Instance.GetText("154");
                BtnAttack.SetActive(true);
                SkillsBottom.SetActive(true);
                BtnSelectBoar.SetActive(true);
                break;
            case 4:
                SkillsIntroduce.text = LanguageManager.Instance.GetText("155");
                BtnAttack.SetActive(true);
                SkillsBottom.SetActive(true);
                BtnSelectBoar.SetActive(true);
                break;
            case 5:
                SkillsIntroduce.text = LanguageManager.Instance.GetText("156");
                BtnAttack.SetActive(true);
                SkillsBottom.SetActive(true);
                BtnSelectBoar.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Plays the selected skill, at most once per round. Because selectNumber starts at 0, pressing
    /// attack without choosing a skill gives the basic attack.
    /// </summary>
    public void Btn_Attack()
    {
        if (IsMyRound)
        {
            Window_Bag Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            for (int i = 0; i < M_Skills.Length; i++)
            {
                M_SkillsBorder[i].enabled = false;
            }
            BtnAttack.SetActive(false);
            SkillsBottom.SetActive(false);
            BtnSelectBoar.SetActive(false);

            // Cleared before any tween starts, so clicks made during the animations are ignored.
            IsMyRound = false;
            SoundManager.Instance.PlayEffect(SoundName.effect_M10Skills);
            // Vines last exactly one boar turn. They are set after skill 1's fade and removed
            // here, at the start of the player's next attack and before the new skill runs.
            if (IsVines)
            {
                IsVines = false;
                WildBoarInjured[0].DOFade(0, 1);
            }
            switch (selectNumber)
            {
                // Basic attack: the tiger lunges out and back (0.3 s each way), the boar flashes
                // red, then it takes 12 damage. For example, 80 becomes 68, with a target fill of
                // 68/80 = 0.85.
                case 0:
                    TigerRect.DOLocalMove(new Vector3(-60, -124, 0), 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                    {
                        WildBoarImage.DOColor(Color.red, 0.2f).SetLoops(2,LoopType.Yoyo).OnComplete(delegate
                        {
                            WildBoarNowBlood -= 12;
                            WildBoarNowTargetValue = WildBoarNowBlood / WildBoarBarBlood;
                            IsWildBoarBleeding = true;

                            WildBoarAttack();
                        });
                    });
                    break;
                case 1:
                    // Only one CatM10Item2 is spent, and the button stays visible if the bag still
                    // holds another. Skills 2 to 4 instead hide their button after one use.
                    Bag.DeleteItem("CatM10Item2");
                    if (Bag.ConatinsItem("CatM10Item2"))
                    {
                        M_Skills[selectNumber].SetActive(true);
                    }
                    else
                    {
                        M_Skills[selectNumber].SetActive(false);
                    }
                    // The boar's reply runs after IsVines is set, so WildBoarAttack skips the
                    // boar's hit this round.
                    WildBoarInjured[0].DOFade(1, 1).OnComplete(delegate
                    {
                        IsVines = true;
                        WildBoarAttack();
                    });
                    break;
                case 2:
                    Bag.DeleteItem("CatM10Item10");
                    M_Skills[selectNumber].SetActive(false);
                    WildBoarInjured[2].DOFade(1, 0.01f);
                    WildBoarInjured[2].GetComponent<RectTransform>().DOLocalMove(new Vector3(121, 303, 0), 1).OnComplete(delegate
                    {
                        WildBoarInjured[3].DOFade(1, 0.01f);
                        WildBoarInjured[2].enabled = false;
                        // A hit on a wet boar deals 40 and uses up the water, clearing both the
                        // flag and its overlay; a hit on a dry boar deals 15. For example, skill 3
                        // followed by skill 2 takes the boar from 80 to 40.
                        if (IsWater)
                        {
                            WildBoarInjured[3].DOFade(0, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                            {
                                WildBoarInjured[3].enabled = false;
                                WildBoarImage.sprite = WildBoarState[3];
                                IsWater = false;
                                WildBoarInjured[6].enabled = false;
                                WildBoarImage.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                                {
                                    WildBoarNowBlood -= 40;
                                    WildBoarNowTargetValue = WildBoarNowBlood / WildBoarBarBlood;
                                    IsWildBoarBleeding = true;

                                    WildBoarAttack();
                                });
                            });
                        }
                        else
                        {
                            WildBoarInjured[3].DOFade(0, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                            {
                                WildBoarInjured[3].enabled = false;
                                WildBoarImage.sprite = WildBoarState[3];

                                WildBoarImage.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                                {
                                    WildBoarNowBlood -= 15;
                                    WildBoarNowTargetValue = WildBoarNowBlood / WildBoarBarBlood;
                                    IsWildBoarBleeding = true;

                                    WildBoarAttack();
                                });
                            });
                        }


                    });
                    break;
                case 3:
                    // Skill 3 makes the boar wet: it sets IsWater and its overlay and puts out any
                    // fire, so the two states never hold together.
                    Bag.DeleteItem("CatM10Item9");
                    M_Skills[selectNumber].SetActive(false);
                    WildBoarInjured[1].DOFade(1, 0.01f);
                    WildBoarInjured[1].GetComponent<RectTransform>().DOLocalMove(new Vector3(121, 303, 0), 1).OnComplete(delegate
                    {
                        WildBoarInjured[1].enabled = false;
                        IsWater = true;
                        WildBoarInjured[6].enabled = true;
                        IsFire = false;
                        WildBoarInjured[5].enabled = false;
                        WildBoarImage.sprite = WildBoarState[2];
                        WildBoarAttack();
                    });
                    break;
                case 4:
                    // Skill 4 sets the boar on fire and clears any water. The fire then burns 7 at
                    // every later boar turn until water replaces it.
                    Bag.DeleteItem("CatM10Item11");
                    M_Skills[selectNumber].SetActive(false);
                    WildBoarInjured[4].DOFade(1, 0.01f);
                    WildBoarInjured[4].GetComponent<RectTransform>().DOLocalMove(new Vector3(121, 303, 0), 1).OnComplete(delegate
                    { 
                        WildBoarInjured[4].enabled = false;
                        IsFire = true;
                        WildBoarInjured[5].enabled = true;
                        IsWater = false;
                        WildBoarInjured[6].enabled = false;
                        WildBoarImage.sprite = WildBoarState[1];
                        WildBoarAttack();
                    }) ;
                    break;
                case 5:
                    // Harden cuts each boar hit from 10 to 7. Starting at 38 blood, the tiger then
                    // survives five hits (38, 31, 24, 17, 10, 3) instead of three (38, 28, 18, 8).
                    IsTigerHarden = true;
                    Bag.DeleteItem("CatM10Item6");
                    M_Skills[selectNumber].SetActive(false);

                    TigerHarden.DOFade(1, 1).OnComplete(delegate
                    {
                        WildBoarAttack();
                    }) ;
                    break;
            }
        }
    }

    /// <summary>
    /// The boar's reply to the player's skill. It does nothing once the fight is won, which also
    /// leaves IsMyRound false. While vines hold, the boar does not hit and the turn returns at
    /// once; otherwise it lunges, hits the tiger and then returns the turn. In both branches an
    /// active fire afterwards burns the boar for 7.
    /// </summary>
    private void WildBoarAttack()
    {
        if (!IsVictory)
        {
            if (IsVines)
            {
                IsMyRound = true;
                if (IsFire)
                {
                    WildBoarImage.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                    {
                        WildBoarNowBlood -= 7;
                        WildBoarBloodText.text = WildBoarNowBlood.ToString();
                        WildBoarNowTargetValue = WildBoarNowBlood / WildBoarBarBlood;
                        IsWildBoarBleeding = true;
                    });
                }
            }
            else
            {
                // IsMyRound comes back only in this lunge's completion callback, so the player
                // cannot act until the boar's 0.6 s move has finished.
                WildBoarRect.DOLocalMove(new Vector3(138, 182, 0), 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                {
                    IsTigerBleeding = true;
                    if (IsTigerHarden)
                    {
                        TigerHarden.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo);
                        TigerNowBlood -= 7;
                        TigerNowTargetValue = TigerNowBlood / TigerBarBlood;
                        IsMyRound = true;
                    }
                    else
                    {
                        TigerImage.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo);
                        TigerNowBlood -= 10;
                        TigerNowTargetValue = TigerNowBlood / TigerBarBlood;
                        IsMyRound = true;
                    }
                    if (IsFire)
                    {
                        WildBoarImage.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                        {
                            WildBoarNowBlood -= 7;
                            WildBoarBloodText.text = WildBoarNowBlood.ToString();
                            WildBoarNowTargetValue = WildBoarNowBlood / WildBoarBarBlood;
                            IsWildBoarBleeding = true;
                        });
                    }
                });
            }
        }
        
    }

    /// <summary>
    /// Eases each flagged bar toward its target and refreshes the blood text until the gap drops
    /// under 0.01. Going from 1.0 to 0.85, the gap halves from 0.15 to 0.075, 0.0375, 0.019 and
    /// then 0.009, so the bar settles in four frames.
    /// </summary>
    private void Update()
    {
        if (IsWildBoarBleeding&&!isfail)
        {
            WildBoarBar.fillAmount = Mathf.Lerp(WildBoarBar.fillAmount, WildBoarNowTargetValue, speed);
            WildBoarBloodText.text = WildBoarNowBlood.ToString();
            if (Mathf.Abs(WildBoarBar.fillAmount - WildBoarNowTargetValue) < 0.01f)
            {
                IsWildBoarBleeding = false;
            }
            // Win and loss are checked only while a bar is animating, that is, in the frames right
            // after damage. Blood under 0.1 counts as zero. The return skips the tiger branch for
            // this frame.
            if (WildBoarNowBlood < 0.1f)
            {
                if (!IsVictory)
                {
                    Victory();
                }
                return;
            }
        }
        if (IsTigerBleeding&&!NotTrgerBleed)
        {
            TigerBar.fillAmount = Mathf.Lerp(TigerBar.fillAmount, TigerNowTargetValue, speed);
            TigerBloodText.text = TigerNowBlood.ToString();
            if (Mathf.Abs(TigerBar.fillAmount - TigerNowTargetValue) < 0.01f)
            {
                IsTigerBleeding = false;
            }
            // The loss runs once, guarded by isfail. It blocks the screen through the loading
            // background's raycastTarget, deactivates this object (which stops Update and restores
            // the normal music) and shows the fail result. The M10Attack setting is written only
            // if it is not already set.
            if (TigerNowBlood < 0.1f)
            {
                TigerNowBlood = 0;
                TigerBloodText.text = TigerNowBlood.ToString();
                if (!isfail)
                {
                    isfail = true;
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                    gameObject.SetActive(false);
                    Window_Result.Fail(15);
                    if (!GameDataManager.GetSetttingData("M10Attack", false))
                    {
                        GameDataManager.SaveSetting("M10Attack", "1");
                    }
                }
            }
        }
    }




    /// <summary>
    /// Ends the fight as won: it clears harden, stops both bars, zeroes and shows the boar's blood,
    /// hides the skip button, blocks input and marks the M10Victory operation once. The boar then
    /// moves away over one second, after which this object is deactivated and the success result is
    /// shown.
    /// </summary>
    public void Victory()
    {
        IsTigerHarden = false;
        IsVictory = true;
        IsWildBoarBleeding = false;
        WildBoarBloodImage.enabled = false;
        BtnSkip.SetActive(false);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        NotTrgerBleed = true;
        WildBoarNowBlood = 0;
        WildBoarBloodText.text = WildBoarNowBlood.ToString();
        Mask.enabled = true;
        if (!GameDataManager.GetOperation("M10Victory"))
        {
            GameDataManager.SetOperation("M10Victory");
        }
        WildBoarRect.DOLocalMove(new Vector3(143, 58, 0),1).OnComplete(delegate
        {
            gameObject.SetActive(false);
            Window_Result.Succ();
        });
    }


}
