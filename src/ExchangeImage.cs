/*
 * Steps through the GameObjects in play by turning one off and the next on, driven by timers that
 * Update counts down once PlayAnim is called. PlayOnce walks the array once and then invokes
 * UseEvents, while ShortLoop toggles between the first two entries. StopAnim halts the countdown
 * without resetting ChangeNumber or the timers, so PlayAnim resumes where it stopped.
 */
using DG.Tweening;
using UnityEngine;

public class ExchangeImage : MonoBehaviour
{
    private int ChangeNumber;
    public GameObject[] play;
    private bool isPlay = false;
    //动画类型
    public GameAnimType gameAnimType;
    [Header("单次间隔时间")]
    public float fingerTimer = 2f;
    [Header("短循环时间")]
    public float ShortTimer = 0.3f;
    public UnityEngine.Events.UnityEvent UseEvents;
    // The set intervals, which the countdowns above start again from.
    private float m_OnceTime;
    private float m_ShortTime;
    void Start()
    {
        m_OnceTime = fingerTimer;
        m_ShortTime = ShortTimer;
    }
    void Update()
    {
        switch (gameAnimType)
        {
            // PlayOnce moves one step every fingerTimer seconds.
            case GameAnimType.PlayOnce:
                if (isPlay)
                {
                    if (fingerTimer > 0)
                    {
                        fingerTimer -= Time.deltaTime;
                    }
                    // The step fires once the countdown drops below zero. With fingerTimer = 2 and
                    // frames of 0.3 seconds, it reads 1.7, 1.4, 1.1, 0.8, 0.5, 0.2 and then -0.1,
                    // so the seventh frame advances play.
                    if (fingerTimer < 0)
                    {
                        //小于资源列表时自增
                        if (ChangeNumber < play.Length - 1)
                        {
                            //先关
                            play[ChangeNumber].SetActive(false);
                            //自加
                            ChangeNumber += 1;
                            //打开，显示.
                            play[ChangeNumber].SetActive(true);
                            fingerTimer = m_OnceTime;
                        }
                        else
                        {
                            // On the last entry the timer is left below zero, so UseEvents is
                            // invoked again on every frame until StopAnim is called or
                            // gameAnimType changes.
                            UseEvents.Invoke();
                        }
                    }
                }
                break;
            case GameAnimType.ShortLoop:
                // ShortLoop needs at least two objects in play and swaps play[0] and play[1] every
                // ShortTimer seconds.
                if (isPlay)
                {
                    if (ShortTimer > 0)
                    {
                        ShortTimer -= Time.deltaTime;
                    }
                    if (ShortTimer < 0)
                    {
                        // ChangeNumber starts at 0, so the first swap shows play[0] and hides
                        // play[1]; if PlayOnce has left it above 1, neither branch runs.
                        if (ChangeNumber == 0)
                        {
                            play[0].SetActive(true);
                            play[1].SetActive(false);
                            ChangeNumber = 1;
                        }
                        else if (ChangeNumber == 1)
                        {
                            play[0].SetActive(false);
                            play[1].SetActive(true);
                            ChangeNumber = 0;
                        }
                        ShortTimer = m_ShortTime;
                    }
                }
                break;
        }
    }
    public void PlayAnim()
    {
        isPlay = true;
    }
    public void StopAnim()
    {
        isPlay = false;
    }
}
