/*
 * Runs a cloud-and-lightning sequence. Two clicks on the clouds fade in two images, and the second
 * also reveals the big lightning and the thunder clouds. Update then alternates, 2 seconds apart,
 * between a small warning flash at a random x and a big strike at that same x. A strike counts as
 * a success when EngleColl.isTrigger is false at its end. After six successes the lightning hides,
 * rain fades in, the eagle drops off screen, and Panel2 is activated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission8 : MissionBase
{
    public UnityEngine.Events.UnityEvent[] UseEvent;
    public Image[] m_Images;
    public RectTransform SmallLightning;
    public RectTransform BigLightning;
    public RectTransform BigLightningStartPos;
    public RectTransform Eagle;
    public Image Rainy;
    public GameObject Flying;
    public GameObject Electriciting;
    int ClickNumber;
    int LightNumber;
    int SuccNumber;
    public GameObject Panel2;
    public M8Collison EngleColl;
    private Vector2 smallPos;
    public RectTransform ThunderClouds;
    /// <summary>
    /// ClickNumber advances when each fade completes, not when the click lands. m_Images[0] ignores
    /// raycasts while a fade runs, so repeated clicks cannot skip a step, and once ClickNumber
    /// reaches 2, clicks do nothing.
    /// </summary>
    public void Btn_Clouds()
    {
        if (ClickNumber == 0)
        {
            m_Images[0].raycastTarget = false;
            m_Images[1].DOFade(1, 1).OnComplete(() =>
            {
                ClickNumber++;
                m_Images[0].raycastTarget = true;
            });
        }
        else if (ClickNumber == 1)
        {
            m_Images[0].raycastTarget = false;
            m_Images[2].DOFade(1, 1).OnComplete(() =>
            {
                ClickNumber++;

                BigLightning.gameObject.SetActive(true);
                ThunderClouds.gameObject.SetActive(true);
                // From here on, m_Images[2] pulses between its alpha and 0 every 0.5 seconds with
                // no end.
                m_Images[2].DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
                if (!GameDataManager.GetOperation("M8Click"))
                {
                    GameDataManager.SetOperation("M8Click");
                }
            });
        }
    }

    float fingerTimer = 2;
    void Update()
    {
        if (ClickNumber > 1 && SuccNumber < 6)
        {
            if (fingerTimer > 0)
            {
                fingerTimer -= Time.deltaTime;
            }
            if (fingerTimer < 0)
            {
                // An even LightNumber shows a warning flash, and an odd one strikes the big
                // lightning at the saved x. The int overload of Random.Range gives x from -259 to
                // 258.
                if (LightNumber % 2 == 0)
                {
                    SmallLightning.anchoredPosition = new Vector2(Random.Range(-259, 259), SmallLightning.anchoredPosition.y);
                    smallPos = SmallLightning.anchoredPosition;
                    SmallLightning.GetComponent<Image>().DOFade(1, 0.5f).SetLoops(2, LoopType.Yoyo);
                    LightNumber++;
                    fingerTimer = 2;
                }
                else
                {
                    BigLightning.anchoredPosition = smallPos;
                    if (!EngleColl.isTrigger)
                    {
                        SoundManager.Instance.PlayEffect(SoundName.effect_M8electricity);
                    }
                    // fingerTimer is not reset in this branch, so on the next frame the even
                    // LightNumber starts the next warning at once. A strike counts only if
                    // EngleColl.isTrigger is false when its 0.3-second flash ends.
                    BigLightning.GetComponent<Image>().DOFade(1, 0.15f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear)
                        .OnComplete(() =>
                        {
                            if (!EngleColl.isTrigger)
                            {
                                SuccNumber++;
                                BigLightning.anchoredPosition = BigLightningStartPos.anchoredPosition;
                                fingerTimer = 2;
                            }
                        });
                    LightNumber++;
                }
            }
        }
        else if (ClickNumber == 2 && SuccNumber >= 6)
        {
            // Step 3 is the ending, so its tweens start once.
            ClickNumber++;
            SmallLightning.GetComponent<Image>().DOFade(0, 0.01f);
            BigLightning.GetComponent<Image>().DOFade(0, 0.01f);

            Rainy.DOFade(1, 2).OnComplete(() =>
             {
                 Eagle.GetComponent<Image>().raycastTarget = false;
                 Eagle.DOLocalMove(new Vector2(0, -750), 3).OnComplete(() =>
                   {
                       Panel2.SetActive(true);
                       // Setting ClickNumber to 0 makes both Update branches false, so the
                       // lightning cycle stays stopped.
                       ClickNumber = 0;
                   });
             });
        }
    }
}
