/*
 * Drives mission 12 around a timed toggle. FixedUpdate switches m_Images[0] on and off every three
 * seconds, with isHead tracking its state. Btn_Rope reads isHead at the moment of the click: if it
 * is true, the mission fails after an animation; if not, m_Objects[1] opens and progress is
 * recorded. The other handlers play or replay the drive animation, shake the cage, play a
 * throttled cat sound and set one-time progress flags in GameDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission12 : MissionBase
{
    public Image[] m_Images;
    public GameObject[] m_Objects;
    bool isHead = false;
    public Animation DirveAnim;
    bool HasPlay = false;
    public RectTransform Cage;
    //鸟笼上的文字
    public Text Name;
    public Text Birth;
    public Text ID;
    /// <summary>
    /// Seconds left before m_Images[0] toggles; it starts at 3, so the first switch-on comes three
    /// seconds after start.
    /// </summary>
    float fingerTimer = 3;
    bool isPlayCatSound = false;
    void Start()
    {
        Name.text = LanguageManager.Instance.GetText("171");
        Birth.text = LanguageManager.Instance.GetText("172");
        ID.text = LanguageManager.Instance.GetText("173");

    }
    public void Btn_PlayDrive()
    {
        DirveAnim.Play();
        // Btn_ContinuePlay replays the animation only after this is set.
        HasPlay = true;
    }
    public void Btn_ContinuePlay()
    {
        if (HasPlay)
        {
            DirveAnim.Play();
        }
    }

    void FixedUpdate()
    {
        if (fingerTimer > 0)
        {
            // Inside FixedUpdate, Unity returns the fixed timestep for Time.deltaTime, so the
            // count advances per physics step.
            fingerTimer -= Time.deltaTime;
        }
        // Both branches flip isHead together with the image and restart the 3 s count.
        if (fingerTimer < 0)
        {
            if (isHead == false)
            {
                m_Images[0].enabled = true;
                isHead = true;
                fingerTimer = 3;
                Debug.Log("isHead   " + isHead);
                Debug.Log("fingerTimer   " + fingerTimer);
            }
            else
            {
                m_Images[0].enabled = false;
                isHead = false;
                fingerTimer = 3;
                Debug.Log("isHead   " + isHead);
                Debug.Log("fingerTimer   " + fingerTimer);
            }
        }
    }

    public void Btn_Rope()
    {
        m_Images[0].gameObject.SetActive(false);
        m_Images[1].enabled = false;
        m_Images[2].enabled = true;
        m_Images[3].raycastTarget = false;
        // The click's timing against the 3 s toggle decides between failure and progress.
        if (isHead)
        {
            m_Objects[0].SetActive(true);
            m_Objects[0].GetComponent<ExchangeImage>().PlayAnim();
            // After 2 s, fail result 18 is shown, and M12Angry is saved only if it is not already
            // set.
            CoroutineManager.Instance.DelayStart(2f, () => {
                Window_Result.Fail(18);
                //猫生气了标记
                if (!GameDataManager.GetSetttingData("M12Angry", false))
                {
                    GameDataManager.SaveSetting("M12Angry", "1");
                }
            });
        }
        else
        {
            if (!GameDataManager.GetOperation("M12OpenWindow"))
            {
                GameDataManager.SetOperation("M12OpenWindow");
            }
            m_Objects[1].SetActive(true);
        }
        
   
    }
    public void Btn_Mask() {
        // Completes any running shake first, so each new shake starts from the cage's resting
        // position.
        Cage.DOComplete();
        // Shakes for 1 s with strength 3, vibrato 15 and randomness 30, at a linear ease.
        Cage.DOShakePosition(1.0f, 3f, 15, 30).SetEase(Ease.Linear);
        PlayCatSound();
    }

    public void Btn_ClickSucc()
    {
        Success(0);
    }
    public void SaveM12Tip1()
    {
        if (!GameDataManager.GetOperation("M12OpenCage"))
        {
            GameDataManager.SetOperation("M12OpenCage");
        }
    }

    public void SaveM12Tip10()
    {
        if (!GameDataManager.GetOperation("M12IdCard"))
        {
            GameDataManager.SetOperation("M12IdCard");//记录挂钩上身份证
        }
    }

    public void SaveM12Tip12()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        if (!GameDataManager.GetOperation("M12Phone"))
        {
            GameDataManager.SetOperation("M12Phone");
        }

    }

    public void PlayBird()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_M12ClickBrid);
    }


    public void PlayCatSound()
    {
        // Plays at most once per 1.5 s; clicks in between are ignored.
        if (!isPlayCatSound)
        {
            isPlayCatSound = true;
            SoundManager.Instance.PlayEffect(SoundName.effect_clickCat);
            CoroutineManager.Instance.DelayStart(1.5f, () =>
            {
                isPlayCatSound = false;
            });
        }
    }
}
