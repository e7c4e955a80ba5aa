/*
 * Detects crossings among twelve line segments joined by index from eight RectTransform points
 * and, when Type is 1, calls LockOpen once a drag ends with no segment crossing another. Start
 * links each trigger's LockIntersectItem back here, so the event system calls DragBegin, DragMove
 * and DragEnd in that order for each drag. DragBegin caches the dragged transform. DragMove moves
 * and clamps it, then refreshes Type1Key through Type1Change and the line sprites through
 * TypeImage, and DragEnd reads Type1Key to decide. IsIntersection does the geometry with 2D cross
 * products and uses IsApproximately for its near-parallel test.
 */
using System;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

/// <summary>
/// Uses LockBase's m_Triggers array and its LockOpen call. Only Type 1 has crossing logic; with any
/// other value, dragging just moves items and nothing ever opens.
/// </summary>
public class LockLaserIntersect : LockBase
{
    /// <summary>
    /// Segment endpoints read by index 0 to 7 in Type1Change. Their anchoredPositions are compared
    /// as-is, so all eight must be measured in the same parent space for the crossing tests to
    /// match their layout.
    /// </summary>
    public RectTransform[] m_TriggerRect;

    /// <summary>
    /// The RectTransform of the item being dragged, set by DragBegin and moved by DragMove; it
    /// stays set after DragEnd until the next drag begins.
    /// </summary>
    RectTransform m_DragItemTrans;
    /// <summary>
    /// Mode selector; only the value 1 is acted on, in OnEnable, DragMove, TypeImage and DragEnd.
    /// </summary>
    public int Type;

    /// <summary>
    /// One image per segment, matched to Type1Key by index, so Type1Key needs at least as many
    /// entries as this array.
    /// </summary>
    public Image[] TypeLine;
    /// <summary>
    /// Index 0 is shown for a segment whose flag is 0 and index 1 for any non-zero flag, so at
    /// least two sprites are needed.
    /// </summary>
    public Sprite[] m_Sprite;

    /// <summary>
    /// Per-segment crossing flags, 1 when the segment meets another and 0 when it meets none;
    /// Type1Change writes entries 0 to 11, so at least twelve are needed.
    /// </summary>
    public int[] Type1Key;

    /// <summary>
    /// Gives each trigger's LockIntersectItem a reference to this lock so its drag callbacks reach
    /// DragBegin, DragMove and DragEnd. Every entry in m_Triggers must carry that component, or
    /// GetComponent returns null and the Init call throws.
    /// </summary>
    void Start ()
    {
        for (int i = 0; i < m_Triggers.Length; i++) {
            m_Triggers [i].GetComponent<LockIntersectItem> ().Init (this);
        }
    }

    /// <summary>
    /// Recomputes flags and sprites each time the object is enabled, so the lines match the current
    /// point layout before any drag. Unity calls this before Start on first activation, which works
    /// because neither step depends on the items' Init.
    /// </summary>
    void OnEnable ()
    {
        if (Type == 1) {
            Type1Change ();
            TypeImage ();
        }
    }

    /// <summary>
    /// Caches the dragged item's RectTransform for DragMove and moves it to the end of its parent's
    /// children, so it renders above its siblings.
    /// </summary>
    public void DragBegin (LockIntersectItem Item)
    {
        m_DragItemTrans = Item.GetComponent<RectTransform> ();
        m_DragItemTrans.SetAsLastSibling ();
    }

    /// <summary>
    /// Adds the pointer delta, scaled down by 1.4, to the cached transform and clamps the result to
    /// the item's own box. With the default box, an item at x 230 dragged 28 pixels right reaches
    /// 230 + 20 = 250 and is clamped back to 240.
    /// </summary>
    public void DragMove (LockIntersectItem Item, Vector2 Delta)
    {
        // The compound assignment writes the unclamped position to the transform and returns it;
        // the clamped copy is written back below in the same call, so only the clamped value
        // remains.
        Vector2 position = (m_DragItemTrans.anchoredPosition += Delta / 1.4f);
        position.x = Mathf.Clamp (position.x, Item.m_MinPos.x, Item.m_MaxPos.x);
        position.y = Mathf.Clamp (position.y, Item.m_MinPos.y, Item.m_MaxPos.y);
        m_DragItemTrans.anchoredPosition = position;
        // Crossings are recomputed on every move, not only on release, so the line sprites follow
        // the drag as it happens.
        if (Type == 1) {
            Type1Change ();
            TypeImage ();
        }
    }

    /// <summary>
    /// Chooses each line's sprite from its flag. It reads only Type1Key, so Type1Change must run
    /// first for the sprites to match the current positions.
    /// </summary>
    private void TypeImage ()
    {
        if (Type == 1) {
            for (int i = 0; i < TypeLine.Length; i++) {
                if (Type1Key [i] == 0) {
                    TypeLine [i].sprite = m_Sprite [0];
                } else {
                    TypeLine [i].sprite = m_Sprite [1];
                }
            }
        }
    }

    /// <summary>
    /// Opens the lock when a drag ends with every flag at zero. The flags already reflect the final
    /// position because DragMove recomputed them on the last move.
    /// </summary>
    public void DragEnd (LockIntersectItem Item)
    {
        if (Type == 1) {
            // Returns at the first non-zero flag, so one crossing segment keeps the lock shut; an
            // empty Type1Key goes straight to LockOpen.
            for (int i = 0; i < Type1Key.Length; i++) {
                if (Type1Key [i] != 0) {
                    return;
                }
            }

            LockOpen ();
        }
    }

    /// <summary>
    /// Sets one flag per segment: flags 0 to 11 belong to segments 0-1, 1-2, 2-3, 0-3, 4-5, 5-6,
    /// 6-7, 4-7, 0-4, 1-5, 2-6 and 3-7. Each segment is tested against the seven segments that
    /// share no endpoint with it, since two segments sharing a point would meet there. Each else-if
    /// chain stops at its first hit and otherwise falls back to 0.
    /// </summary>
    private void Type1Change ()
    {
        // Flag 0, segment 0-1, tested against 4-5, 4-7, 5-6, 6-7, 2-6, 3-7 and 2-3.
        if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
            m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [0] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [0] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [0] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [0] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [0] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
                   m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [0] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [0] = 1;
        } else {
            // No listed segment crosses 0-1, so the flag clears; without this it would stay 1
            // after a point is dragged clear.
            Type1Key [0] = 0;
        }
        // Flag 1, segment 1-2, against 4-5, 4-7, 5-6, 6-7, 0-3, 0-4 and 3-7. It skips 0-1, 2-3,
        // 1-5 and 2-6, which meet it at point 1 or 2.
        if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
            m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [1] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [1] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [1] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [1] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [1] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [1] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition,
                   m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [1] = 1;
        } else {
            Type1Key [1] = 0;
        }
        // Flag 2, segment 2-3, against 4-5, 4-7, 5-6, 6-7, 0-1, 0-4 and 1-5.
        if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
            m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [2] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [2] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [2] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [2] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [2] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [2] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [2] = 1;
        } else {
            Type1Key [2] = 0;
        }
        // Flag 3, segment 0-3, against 4-5, 4-7, 5-6, 6-7, 1-2, 2-6 and 1-5.
        if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
            m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [3] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [3] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [3] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [3] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [3] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [3] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [3] = 1;
        } else {
            Type1Key [3] = 0;
        }
        // Flag 4, segment 4-5, against 0-1, 1-2, 2-3, 0-3, 2-6, 3-7 and 6-7.
        if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
            m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [4] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [4] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [4] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [4] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [4] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [4] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [4] = 1;
        } else {
            Type1Key [4] = 0;
        }
        // Flag 5, segment 5-6, against 0-1, 0-3, 1-2, 2-3, 0-4, 3-7 and 4-7.
        if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
            m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [5] = 1;
        } else if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [5] = 1;
        } else if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [5] = 1;
        } else if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [5] = 1;
        } else if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [5] = 1;
        } else if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [5] = 1;
        } else if (IsIntersection (m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [5] = 1;
        } else {
            Type1Key [5] = 0;
        }
        // Flag 6, segment 6-7, against 0-1, 0-3, 1-2, 2-3, 0-4, 4-5 and 1-5.
        if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
            m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [6] = 1;
        } else if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [6] = 1;
        } else if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [6] = 1;
        } else if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [6] = 1;
        } else if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [6] = 1;
        } else if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [6] = 1;
        } else if (IsIntersection (m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [6] = 1;
        } else {
            Type1Key [6] = 0;
        }
        // Flag 7, segment 4-7, against 0-1, 1-2, 2-3, 0-3, 1-5, 5-6 and 2-6.
        if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
            m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [7] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [7] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [7] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [7] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [7] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [7] = 1;
        } else if (IsIntersection (m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [7] = 1;
        } else {
            Type1Key [7] = 0;
        }
        // Flag 8, segment 0-4, against 1-5, 1-2, 5-6, 2-6, 3-7, 6-7 and 2-3.
        if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
            m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [8] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [8] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [8] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [8] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
                   m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [8] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [8] = 1;
        } else if (IsIntersection (m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [8] = 1;
        } else {
            Type1Key [8] = 0;
        }
        // Flag 9, segment 1-5, against 2-6, 2-3, 6-7, 3-7, 4-7, 0-3 and 0-4.
        if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
            m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [9] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [9] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [6].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [9] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [9] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [9] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [9] = 1;
        } else if (IsIntersection (m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [9] = 1;
        } else {
            Type1Key [9] = 0;
        }
        // Flag 10, segment 2-6, against 3-7, 4-7, 0-4, 0-3, 4-5, 0-1 and 1-5.
        if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
            m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [10] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [7].anchoredPosition)) {
            Type1Key [10] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [10] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [3].anchoredPosition)) {
            Type1Key [10] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [10] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [10] = 1;
        } else if (IsIntersection (m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [10] = 1;
        } else {
            Type1Key [10] = 0;
        }
        // Flag 11, segment 3-7, against 0-4, 0-1, 1-2, 2-6, 4-5, 5-6 and 1-5. After this last
        // chain, all twelve flags reflect the current positions for TypeImage and DragEnd.
        if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
            m_TriggerRect [0].anchoredPosition, m_TriggerRect [4].anchoredPosition)) {
            Type1Key [11] = 1;
        } else if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [0].anchoredPosition, m_TriggerRect [1].anchoredPosition)) {
            Type1Key [11] = 1;
        } else if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [2].anchoredPosition)) {
            Type1Key [11] = 1;
        } else if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [2].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [11] = 1;
        } else if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [4].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [11] = 1;
        } else if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [5].anchoredPosition, m_TriggerRect [6].anchoredPosition)) {
            Type1Key [11] = 1;
        } else if (IsIntersection (m_TriggerRect [3].anchoredPosition, m_TriggerRect [7].anchoredPosition,
                   m_TriggerRect [1].anchoredPosition, m_TriggerRect [5].anchoredPosition)) {
            Type1Key [11] = 1;
        } else {
            Type1Key [11] = 0;
        }
    }

    /// <summary>
    /// Solves A + t·B = C + u·D with 2D cross products, where B and D are the segment directions;
    /// the segments meet when both t and u fall in 0 to 1, endpoints included. Example:
    /// (0,0)-(10,0) against (5,-5)-(5,5) gives d = 100, dA = 50 and dC = 50, so t = u = 0.5 and
    /// they cross at (5,0).
    /// </summary>
    public static bool IsIntersection (Vector2 segment0Start, Vector2 segment0End, Vector2 segment1Start, Vector2 segment1End)
    {
        Vector2 A = segment0Start;
        Vector2 B = segment0End - A;
        Vector2 C = segment1Start;
        Vector2 D = segment1End - C;
        Vector2 CA = C - A;
        // d is the cross product of the two directions; it is zero for parallel segments, where t
        // and u have no single solution.
        float d = B.x * D.y - B.y * D.x;
        // dC is the cross product of C - A with B. It serves as u's numerator and, in the parallel
        // case, tests whether C lies on the line through A.
        float dC = CA.x * B.y - CA.y * B.x;
        // Near-parallel case, with an absolute tolerance of 1 on d: the result is true when dC is
        // also within 1 of zero and false otherwise, without computing t or u. Since d scales with
        // both lengths, two segments 100 units long reach this branch only when the sine of their
        // angle is at most 0.0001.
        if (IsApproximately (d, 0)) {
            if (IsApproximately (dC, 0)) {
                return true;
            } else {
                return false;
            }
        }

        // dA is the cross product of C - A with D, t's numerator. It is needed only once d is
        // known to exceed the tolerance, so it comes after the parallel check.
        float dA = CA.x * D.y - CA.y * D.x;

        // d is more than 1 in magnitude here, so both divisions stay finite.
        float t = dA / d;
        float u = dC / d;
        // t places the meeting point along segment 0 and u along segment 1; a value outside 0 to 1
        // means the lines meet beyond one segment's ends.
        return t >= 0.0f && t <= 1.0f && u >= 0.0f && u <= 1.0f;
    }


    /// <summary>
    /// Returns true if a is approximately equal to b.
    /// </summary>
    public static bool IsApproximately (double a, double b)
    {
        // Float arguments from IsIntersection widen to double; the tolerance of 1 is absolute, not
        // scaled to the size of a or b.
        return IsApproximately (a, b, 1);
    }

    /// <summary>
    /// Returns true if a is approximately equal to b given a certain approximation value.
    /// </summary>
    public static bool IsApproximately (double a, double b, double dvalue)
    {
        // Inclusive check: the difference must lie between -dvalue and dvalue, so with dvalue 1, a
        // = 1 and b = 0 count as equal while a = 1.01 does not. A negative dvalue leaves the range
        // empty and always returns false.
        double dDistance = a - b;
        return (dDistance >= -dvalue) && (dDistance <= dvalue);
    }
}
