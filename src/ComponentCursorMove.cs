/*
 * Makes a UI cursor bob back and forth 15 units in the chosen direction, playing while the object
 * is enabled and pausing while it is disabled.
 */
using DG.Tweening;
using UnityEngine;

public enum CursorDirection
{
    Down,
    Up,
    Left,
    Right
}
public class ComponentCursorMove : MonoBehaviour
{
    public CursorDirection m_Direction;
    RectTransform m_Trans;
    private void Awake()
    {
        m_Trans = GetComponent<RectTransform>();
        Vector2 newPos = m_Trans.anchoredPosition;
        switch (m_Direction)
        {
            case CursorDirection.Down:
                newPos.y -= 15;
                break;
            case CursorDirection.Up:
                newPos.y += 15;
                break;
            case CursorDirection.Left:
                newPos.x -= 15;
                break;
            case CursorDirection.Right:
                newPos.x += 15;
                break;
        }
        // The tween loops forever as a yoyo and is not auto-killed, so OnEnable and OnDisable can
        // resume and pause it. For Down with y = 100, the cursor swings between 100 and 85, taking
        // 0.5 seconds each way.
        m_Trans.DOAnchorPos(newPos, 0.5f).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false);
    }
    private void OnEnable()
    {
        m_Trans.DOPlayForward();
    }
    private void OnDisable()
    {
        m_Trans.DOPause();
    }
}
