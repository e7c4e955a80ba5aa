/*
 * Runs a three-ring rotation puzzle. Each press turns one ring a step, both in the key list
 * FirstKey and in the on-screen dot transforms. The lock opens once FirstKey matches TrueKey.
 * Start snapshots the transform order and positions for LockReset. Ring three shares two slots
 * with each of the other rings, so Btn_TriggerClick copies those references across after every
 * turn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class LockRotateCircle : LockBase
{
    public Image[] dot;
    public Sprite[] dotSprite;
    //[0-6]為外圍六圈的圖片,最中間一點
    public List<int> FirstKey;
    public List<int> ResetKey;
    //重置鎖的List
    public List<int> TrueKey;
    //正確方式的List
    public int[] circleDot1;
    public RectTransform[] circleDotRotate1;
    public RectTransform[] ResetDotRotate1;
    /// <summary>
    /// Sized 8, which caps circleDotRotate1 at eight dots (ten for ring three); more dots make
    /// Start throw.
    /// </summary>
    private Vector2[] ResetDotRotatePos1 = new Vector2[8];
    public int[] circleDot2;
    public RectTransform[] circleDotRotate2;
    public RectTransform[] ResetDotRotate2 = new RectTransform[8];
    private Vector2[] ResetDotRotatePos2 = new Vector2[8];
    //重置那層的旋轉值
    public int[] circleDot3;
    public RectTransform[] circleDotRotate3;
    public RectTransform[] ResetDotRotate3 = new RectTransform[10];
    private Vector2[] ResetDotRotatePos3 = new Vector2[10];
    private int LeftNumber;
    private int RightNumber;
    Vector2 MidPos;
    private bool isComplete = false;
    private RectTransform MidRect;

    void Start()
    {
        base.Init();
        SetSprite();
        // These copies are taken before any turn, because turning rearranges the circleDotRotate
        // arrays in place.
        for (int i = 0; i < circleDotRotate1.Length; i++)
        {
            ResetDotRotate1[i] = circleDotRotate1[i];
            ResetDotRotatePos1[i] = ResetDotRotate1[i].anchoredPosition;
        }
        //重置那層的旋轉值
        for (int i = 0; i < circleDotRotate2.Length; i++)
        {
            ResetDotRotate2[i] = circleDotRotate2[i];
            ResetDotRotatePos2[i] = ResetDotRotate2[i].anchoredPosition;
        }
        for (int i = 0; i < circleDotRotate3.Length; i++)
        {
            ResetDotRotate3[i] = circleDotRotate3[i];
            ResetDotRotatePos3[i] = ResetDotRotate3[i].anchoredPosition;
        }
    }
    public override void Btn_TriggerClick(int index)
    {
        if (isComplete == false)
        {
            if (index == 0)
            {
                CenterRotateKey(circleDot1);
                CenterRotate(circleDotRotate1);
                // Ring one's slots 0 and 4 are ring three's slots 3 and 4. Copying them makes ring
                // three's next turn move the objects that now sit there.
                circleDotRotate3[4] = circleDotRotate1[4];
                circleDotRotate3[3] = circleDotRotate1[0];
            }
            else if (index == 1)
            {
                CenterRotateKey(circleDot2);
                CenterRotate(circleDotRotate2);
                // Ring two's slots 0 and 4 are ring three's slots 9 and 8.
                circleDotRotate3[9] = circleDotRotate2[0];
                circleDotRotate3[8] = circleDotRotate2[4];
            }
            else if (index == 2)
            {
                CenterRotateKey(circleDot3);
                CenterRotate(circleDotRotate3);
                // After ring three turns, all four shared slots are written back into rings one
                // and two.
                circleDotRotate1[0] = circleDotRotate3[3];
                circleDotRotate1[4] = circleDotRotate3[4];
                circleDotRotate2[4] = circleDotRotate3[8];
                circleDotRotate2[0] = circleDotRotate3[9];
            }
            // Once open, the rings stop turning and LockOpen is not called again.
            for (int i = 0; i < FirstKey.Count; i++)
            {

                // TrueKey needs at least FirstKey.Count entries, and any mismatch leaves the lock
                // shut.
                if (FirstKey[i] != TrueKey[i])
                {
                    return;
                }
            }
            isComplete = true;
            LockOpen();
        }
    }

    /// <summary>
    /// Turns a ring one step. Each dot tweens for 0.4 s with a bounce to the next slot's position,
    /// and the last dot goes to slot 0's position; then the array is rotated to match. Example:
    /// [A,B,C] sends A to B's spot, B to C's and C to A's, and the array becomes [C,A,B]. Needs at
    /// least two elements.
    /// </summary>
    void CenterRotate(RectTransform[] DotPos)
    {
        // Finishing running tweens first means the positions read below are settled end points,
        // even on a fast double press.
        for (int i = 0; i < DotPos.Length; i++)
        {
            DotPos[i].DOComplete();
        }
        for (int i = 0; i < DotPos.Length; i++)
        {
            if (i == 0)//從首個點開始CenterRotate
            {
                MidPos = DotPos[i].anchoredPosition;
                DotPos[i].DOLocalMove(DotPos[i + 1].anchoredPosition, 0.4f).SetEase(Ease.OutBounce);
            }
            else if (i == DotPos.Length - 1)//到最後一個點
            {
                DotPos[i].DOLocalMove(MidPos, 0.4f).SetEase(Ease.OutBounce);
            }
            else
            {
                DotPos[i].DOLocalMove(DotPos[i + 1].anchoredPosition, 0.4f).SetEase(Ease.OutBounce);
            }
        }
        // Walking backwards lets each slot take its left neighbour before that neighbour is
        // overwritten. The last element waits in MidRect and wraps to slot 0.
        for (int i = DotPos.Length - 1; i >= 0; i--)
        {
            if (i == 0)//從首個點開始CenterRotate
            {
                DotPos[i] = MidRect;
            }
            else if (i == DotPos.Length - 1)//到最後一個點
            {
                MidRect = DotPos[i]; DotPos[i] = DotPos[i - 1];
            }
            else
            {
                DotPos[i] = DotPos[i - 1];
            }
        }
    }

    /// <summary>
    /// Shifts a ring's key values one step. Each listed entry takes the next one's value and the
    /// last takes the first's old value, so [x,y,z] becomes [y,z,x]. Needs at least two indices.
    /// </summary>
    void CenterRotateKey(int[] hexagonDot)
    {
        int reach = 0;
        for (int i = 0; i < hexagonDot.Length; i++)
        {
            if (i == 0)
            {
                reach = FirstKey[hexagonDot[i]];
                FirstKey[hexagonDot[i]] = FirstKey[hexagonDot[i + 1]];
            }
            else if (i == hexagonDot.Length - 1)
            {
                FirstKey[hexagonDot[i]] = reach;
            }
            else
            {
                FirstKey[hexagonDot[i]] = FirstKey[hexagonDot[i + 1]];
            }
        }
    }



    /// <summary>
    /// ResetKey needs at least dot.Length entries.
    /// </summary>
    public void LockReset()
    {
        for (int i = 0; i < dot.Length; i++)
        {
            FirstKey[i] = ResetKey[i];
        }
        SetSprite();
        Debug.Log("重置");
        for (int i = 0; i < circleDotRotate1.Length; i++)
        {
            circleDotRotate1[i] = ResetDotRotate1[i];
            circleDotRotate1[i].anchoredPosition = ResetDotRotatePos1[i];
        }
        for (int i = 0; i < circleDotRotate2.Length; i++)
        {
            circleDotRotate2[i] = ResetDotRotate2[i];
            circleDotRotate2[i].anchoredPosition = ResetDotRotatePos2[i];
        }
        for (int i = 0; i < circleDotRotate3.Length; i++)
        {
            circleDotRotate3[i] = ResetDotRotate3[i];
            circleDotRotate3[i].anchoredPosition = ResetDotRotatePos3[i];
        }
    }

    /// <summary>
    /// A key value of 0, 1 or 2 picks the matching sprite; any other value leaves that dot's sprite
    /// unchanged.
    /// </summary>
    void SetSprite()
    {
        for (int i = 0; i < dot.Length; i++)
        {
            if (FirstKey[i] == 0)
            {
                dot[i].sprite = dotSprite[0];
            }
            else if (FirstKey[i] == 1)
            {
                dot[i].sprite = dotSprite[1];
            }
            else if (FirstKey[i] == 2)
            {
                dot[i].sprite = dotSprite[2];
            }
        }
    }

}
