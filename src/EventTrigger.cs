using System;
using UnityEngine.Events;

/// <summary>
/// A callback set up in the editor (OperationBase, OperationAnimaion, AnimationInfo, LockBase).
/// </summary>
[Serializable]
public class EventTrigger : UnityEvent
{
}
