using System;
using UnityEngine;

/// <summary>
/// Base for animation-event scripts; m_AnimEndCall is called when the animation ends.
/// </summary>
public class AnimBase : MonoBehaviour
{
    public Action m_AnimEndCall;
}
