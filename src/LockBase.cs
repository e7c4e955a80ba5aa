using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the puzzles: the triggers are what the player taps or drags; LockOpen marks the lock
/// open and calls its open callback, through which the scene reacts.
/// </summary>
public class LockBase : BagPopBase
{
    public Image[] m_Triggers;

    [Tooltip("开锁后的回调")]
    public EventTrigger m_EventTriggerOpen;

    public bool m_LockOpend { get; private set; }

    public virtual void Btn_TriggerClick(int index)
    {
    }

    public void LockOpen()
    {
        m_LockOpend = true;
        m_EventTriggerOpen.Invoke();
    }
}
