using UnityEngine;

/// <summary>
/// LockClickArrow
/// </summary>
public class LockClickPoint : MonoBehaviour {
    /// <summary>
    /// Slot indices reachable in one move from this slot in LockClickArrow.
    /// </summary>
    public int[] NextIndex;
}
