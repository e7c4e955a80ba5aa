using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed calls; lives on the GameManager object like SoundManager.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    private static CoroutineManager m_Instance;

    public static CoroutineManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Calls back after the given seconds of game time, so a time scale of 0 holds it.
    /// </summary>
    public void DelayStart(float Time, Action CallBack)
    {
        StartCoroutine(Delay(new WaitForSeconds(Time), CallBack));
    }

    /// <summary>
    /// Calls back on the next frame.
    /// </summary>
    public void DelayStart(Action CallBack)
    {
        StartCoroutine(Delay(null, CallBack));
    }

    private IEnumerator Delay(object Wait, Action CallBack)
    {
        yield return Wait;
        CallBack();
    }
}
