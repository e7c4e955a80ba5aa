/*
 * Runs a three-round memory lock on a grid of 15 dots. Each round flashes a few target dots, then
 * shows a larger set of dots, and the player must click only the flashed ones. PhaseIndex tracks
 * the round, ClickIndex counts correct clicks within it, and BeforeNumber holds the round's dot
 * indices with the targets at the front. Btn_TriggerClick sets up each next round through a
 * delayed callback followed by tween completions, ClickFail restarts from round one, and finishing
 * the last round calls LockOpen. A dot becomes clickable only when its reveal fade completes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class M14Radar : LockBase
{
    public Image FailPic;
    /// <summary>
    /// Index 0 is the sprite used while targets flash and index 1 the sprite used for the revealed
    /// set, so at least two entries are required.
    /// </summary>
    public Sprite[] m_Sprites;
    /// <summary>
    /// Round number from 0 to 3. Rounds flash 1, 3, 5 and 7 targets and reveal 3, 5, 8 and 11 dots
    /// in total.
    /// </summary>
    private int PhaseIndex = 0;
    /// <summary>
    /// Correct clicks so far in the current round. It is reset on a failure or when a round is
    /// finished.
    /// </summary>
    private int ClickIndex = 0;
    /// <summary>
    /// This 11-element array is replaced by getRandoms in Start before it is read. After each draw,
    /// the first entries are that round's targets and the remaining entries are decoys.
    /// </summary>
    private int[] BeforeNumber = new int[11];
    /// <summary>
    /// Exclusive upper bound for dot indices, so indices run 0 to 14. m_Triggers therefore needs at
    /// least 15 entries, and DotCount must be at least 11 or the last round's draw cannot finish.
    /// </summary>
    private int DotCount = 15;
    private void OnEnable()
    {
        // The game music plays only while the "M14LockRader" operation is unrecorded. OnDisable
        // checks the same flag before restoring the normal music.
        if (!GameDataManager.GetOperation("M14LockRader"))
            SoundManager.Instance.PlayBGM(SoundName.effect_M14Game);
    }
    private void OnDisable()
    {
        if (!GameDataManager.GetOperation("M14LockRader"))
            SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
    }
    void Start()
    {
        Init();
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].sprite = m_Sprites[0];
        }
        // Round one draws three dots, and only BeforeNumber[0] is the target.
        BeforeNumber = getRandoms(3, 0, DotCount);
        Debug.Log("------" + BeforeNumber[0]);
        Debug.Log("------" + BeforeNumber[1]);
        Debug.Log("------" + BeforeNumber[2]);
        // With two Yoyo loops, the fade raises alpha to 1 over one second and lowers it again over
        // the next second. The reveal of the whole set starts only when this two-second flash
        // completes.
        m_Triggers[BeforeNumber[0]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
        {
            // Giving every dot the same sprite means the target is no longer marked once the set
            // is revealed.
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_Triggers[i].sprite = m_Sprites[1];
            }
            // raycastTarget is enabled only when the fade completes, so a dot cannot be clicked
            // while it is still fading in.
            m_Triggers[BeforeNumber[0]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[0]].raycastTarget = true; });
            m_Triggers[BeforeNumber[1]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[1]].raycastTarget = true; });
            m_Triggers[BeforeNumber[2]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[2]].raycastTarget = true; });
        });
    }

    /// <summary>
    /// Judges a click by comparing the dot index with the targets at the front of BeforeNumber for
    /// the current round. A correct click that is not the last one hides that dot. The last correct
    /// click clears the board and, after a delay, draws the next round. A click on any other dot
    /// calls ClickFail.
    /// </summary>
    public override void Btn_TriggerClick(int index)
    {
        if (PhaseIndex == 0)
        {
            if (index == BeforeNumber[0])
            {
                for (int i = 0; i < m_Triggers.Length; i++)
                {
                    m_Triggers[i].raycastTarget = false;
                    m_Triggers[i].Hide();
                }
                // While the new round is pending, -1 matches no dot index from 0 to 14. The
                // delayed callback then replaces the whole array with a new draw.
                for (int i = 0; i < BeforeNumber.Length; i++)
                {
                    BeforeNumber[i] = -1;
                }
                CoroutineManager.Instance.DelayStart(1.5f, delegate
                {
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].sprite = m_Sprites[0];
                    }
                    // Round two draws five dots and flashes the first three. Only the tween on
                    // entry 0 has a completion callback. All flashes last two seconds, so its
                    // completion also marks the end of the other flashes.
                    BeforeNumber = getRandoms(5, 0, DotCount);
                    Debug.Log("BeforeNumber[0]------" + BeforeNumber[0]);
                    Debug.Log("BeforeNumber[1]------" + BeforeNumber[1]);
                    Debug.Log("BeforeNumber[2]------" + BeforeNumber[2]);
                    Debug.Log("BeforeNumber[3]------" + BeforeNumber[3]);
                    Debug.Log("BeforeNumber[4]------" + BeforeNumber[4]);
                    m_Triggers[BeforeNumber[1]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                    m_Triggers[BeforeNumber[2]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                    m_Triggers[BeforeNumber[0]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                    {
                        for (int i = 0; i < m_Triggers.Length; i++)
                        {
                            m_Triggers[i].sprite = m_Sprites[1];
                        }
                        m_Triggers[BeforeNumber[0]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[0]].raycastTarget = true; });
                        m_Triggers[BeforeNumber[1]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[1]].raycastTarget = true; });
                        m_Triggers[BeforeNumber[2]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[2]].raycastTarget = true; });
                        m_Triggers[BeforeNumber[3]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[3]].raycastTarget = true; });
                        m_Triggers[BeforeNumber[4]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[4]].raycastTarget = true; });
                    });
                });
                // The round changes immediately and not in the delayed callback. Clicks are
                // already blocked, because every raycastTarget was turned off above.
                PhaseIndex = 1;
            }
            else
            {
                ClickFail();
            }
        }
        else if (PhaseIndex == 1)
        {
            // Only the first three entries are targets, so clicking either of the other two
            // revealed dots fails the round.
            if (index == BeforeNumber[0] || index == BeforeNumber[1] || index == BeforeNumber[2])
            {
                // Worked example: the first correct click moves ClickIndex from 0 to 1 and the
                // second from 1 to 2. The third click finds ClickIndex at 2 and takes the else
                // branch, so three clicks finish the round.
                if (ClickIndex < 2)
                {
                    ClickIndex++;
                    // Disabling the clicked dot stops the same target from being counted twice.
                    m_Triggers[index].raycastTarget = false;
                    m_Triggers[index].Hide();
                }
                else
                {
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].raycastTarget = false;
                        m_Triggers[i].Hide();
                    }
                    for (int i = 0; i < BeforeNumber.Length; i++)
                    {
                        BeforeNumber[i] = -1;
                    }
                    CoroutineManager.Instance.DelayStart(1.5f, delegate
                    {
                        for (int i = 0; i < m_Triggers.Length; i++)
                        {
                            m_Triggers[i].sprite = m_Sprites[0];
                        }
                        // Round three draws eight dots and flashes the first five.
                        BeforeNumber = getRandoms(8, 0, DotCount);
                        Debug.Log("BeforeNumber[0]------" + BeforeNumber[0]);
                        Debug.Log("BeforeNumber[1]------" + BeforeNumber[1]);
                        Debug.Log("BeforeNumber[2]------" + BeforeNumber[2]);
                        Debug.Log("BeforeNumber[3]------" + BeforeNumber[3]);
                        Debug.Log("BeforeNumber[4]------" + BeforeNumber[4]);
                        Debug.Log("BeforeNumber[5]------" + BeforeNumber[5]);
                        Debug.Log("BeforeNumber[6]------" + BeforeNumber[6]);
                        Debug.Log("BeforeNumber[7]------" + BeforeNumber[7]);
                        m_Triggers[BeforeNumber[1]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[2]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[3]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[4]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[0]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                        {
                            for (int i = 0; i < m_Triggers.Length; i++)
                            {
                                m_Triggers[i].sprite = m_Sprites[1];
                            }
                            m_Triggers[BeforeNumber[0]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[0]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[1]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[1]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[2]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[2]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[3]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[3]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[4]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[4]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[5]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[5]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[6]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[6]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[7]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[7]].raycastTarget = true; });
                        });
                    });
                    // The count starts again at zero for the next round's targets.
                    ClickIndex = 0;
                    PhaseIndex = 2;
                }
            }
            else
            {
                ClickFail();
            }
        }
        else if (PhaseIndex == 2)
        {
            if (index == BeforeNumber[0] || index == BeforeNumber[1] || index == BeforeNumber[2] || index == BeforeNumber[3] || index == BeforeNumber[4])
            {
                // Five targets are needed here: four clicks raise ClickIndex from 0 to 4, and the
                // fifth click takes the else branch.
                if (ClickIndex < 4)
                {
                    ClickIndex++;
                    m_Triggers[index].raycastTarget = false;
                    m_Triggers[index].Hide();
                }
                else
                {
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].raycastTarget = false;
                        m_Triggers[i].Hide();
                    }
                    for (int i = 0; i < BeforeNumber.Length; i++)
                    {
                        BeforeNumber[i] = -1;
                    }
                    CoroutineManager.Instance.DelayStart(1.5f, delegate
                    {
                        for (int i = 0; i < m_Triggers.Length; i++)
                        {
                            m_Triggers[i].sprite = m_Sprites[0];
                        }
                        // The final round draws eleven dots and flashes the first seven.
                        BeforeNumber = getRandoms(11, 0, DotCount);
                        Debug.Log("BeforeNumber[0]------" + BeforeNumber[0]);
                        Debug.Log("BeforeNumber[1]------" + BeforeNumber[1]);
                        Debug.Log("BeforeNumber[2]------" + BeforeNumber[2]);
                        Debug.Log("BeforeNumber[3]------" + BeforeNumber[3]);
                        Debug.Log("BeforeNumber[4]------" + BeforeNumber[4]);
                        Debug.Log("BeforeNumber[5]------" + BeforeNumber[5]);
                        Debug.Log("BeforeNumber[6]------" + BeforeNumber[6]);
                        Debug.Log("BeforeNumber[7]------" + BeforeNumber[7]);
                        Debug.Log("BeforeNumber[8]------" + BeforeNumber[8]);
                        Debug.Log("BeforeNumber[9]------" + BeforeNumber[9]);
                        Debug.Log("BeforeNumber[10]-----" + BeforeNumber[10]);
                        m_Triggers[BeforeNumber[1]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[2]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[3]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[4]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[5]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[6]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
                        m_Triggers[BeforeNumber[0]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
                        {
                            for (int i = 0; i < m_Triggers.Length; i++)
                            {
                                m_Triggers[i].sprite = m_Sprites[1];
                            }
                            m_Triggers[BeforeNumber[0]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[0]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[1]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[1]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[2]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[2]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[3]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[3]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[4]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[4]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[5]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[5]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[6]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[6]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[7]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[7]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[8]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[8]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[9]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[9]].raycastTarget = true; });
                            m_Triggers[BeforeNumber[10]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[10]].raycastTarget = true; });
                        });
                    });
                    ClickIndex = 0;
                    PhaseIndex = 3;
                }
            }
            else
            {
                ClickFail();
            }
        }
        else if (PhaseIndex == 3)
        {
            if (index == BeforeNumber[0] || index == BeforeNumber[1] || index == BeforeNumber[2] || index == BeforeNumber[3] || index == BeforeNumber[4] || index == BeforeNumber[5] || index == BeforeNumber[6])
            {
                // Seven targets are needed: six clicks raise ClickIndex to 6, and the seventh
                // click clears the board and opens the lock.
                if (ClickIndex < 6)
                {
                    ClickIndex++;
                    m_Triggers[index].raycastTarget = false;
                    m_Triggers[index].Hide();
                }
                else
                {
                    for (int i = 0; i < m_Triggers.Length; i++)
                    {
                        m_Triggers[i].raycastTarget = false;
                        m_Triggers[i].Hide();
                    }
                    // After a one-second pause the lock opens. No further round is drawn.
                    CoroutineManager.Instance.DelayStart(1f, delegate
                    {
                        LockOpen();
                    });
                }
            }
            else
            {
                ClickFail();
            }
        }
    }
    /// <summary>
    /// Returns sum distinct integers in the range [min, max), in the order they were first drawn,
    /// by drawing again whenever a value repeats. If sum is larger than max minus min, the loop
    /// never ends. Example for (3, 0, 15): draws of 4, 9, 4 and 12 give {4, 9, 12}, because the
    /// second 4 is skipped.
    /// </summary>
    public static int[] getRandoms(int sum, int min, int max)
    {
        int[] ints = new int[sum];
        int j = 0;
        Hashtable symbolHash = new Hashtable();
        System.Random myRandom = new System.Random();
        int iSymbol;
        while (symbolHash.Count < sum)
        {
            // System.Random.Next excludes its upper bound, so (0, 15) gives values from 0 to 14.
            iSymbol = myRandom.Next(min, max);
            if (!symbolHash.ContainsValue(iSymbol))
            {
                // Each value is stored as both key and value, so ContainsValue detects a repeat.
                // The count of the table decides when to stop.
                symbolHash.Add(iSymbol, iSymbol);
                ints[j] = iSymbol;
                j++;
            }
        }
        return ints;
    }
    /// <summary>
    /// Any wrong click, in any round, sends the player back to round one with a new three-dot draw.
    /// </summary>
    void ClickFail()
    {
        ClickIndex = 0;
        for (int i = 0; i < m_Triggers.Length; i++)
        {
            m_Triggers[i].raycastTarget = false;
            m_Triggers[i].Hide();
        }
        // The fail image flashes for two seconds before the new round-one dots are drawn. The dots
        // stay unclickable during that time.
        FailPic.DOFade(1, 1).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
        {
            for (int i = 0; i < m_Triggers.Length; i++)
            {
                m_Triggers[i].sprite = m_Sprites[0];
            }
            // This repeats the round-one setup from Start: three dots, with entry 0 as the only
            // target.
            BeforeNumber = getRandoms(3, 0, DotCount);
            Debug.Log("------" + BeforeNumber[0]);
            Debug.Log("------" + BeforeNumber[1]);
            Debug.Log("------" + BeforeNumber[2]);
            m_Triggers[BeforeNumber[0]].DOFade(1, 1).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
            {
                for (int i = 0; i < m_Triggers.Length; i++)
                {
                    m_Triggers[i].sprite = m_Sprites[1];
                }
                m_Triggers[BeforeNumber[0]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[0]].raycastTarget = true; });
                m_Triggers[BeforeNumber[1]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[1]].raycastTarget = true; });
                m_Triggers[BeforeNumber[2]].DOFade(1, 1).OnComplete(delegate { m_Triggers[BeforeNumber[2]].raycastTarget = true; });
            });
        });
        // The round is reset at once while the fail animation plays. Later clicks are judged by
        // round-one rules against the new draw.
        PhaseIndex = 0;
    }
}
