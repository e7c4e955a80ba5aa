/*
 * Drives the frames from Update, using a timer in scaled time that keeps its leftover time. Play
 * resets to frame 0 and shows that frame at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays m_Sprites on this object's Image, one every m_Interval seconds, looping until Stop.
/// </summary>
public class PlayFrameBySprites : MonoBehaviour
{
    public Sprite[] m_Sprites;
    public float m_Interval = 0.1f;

    private int m_Index;
    private float m_Timer;
    private bool m_IsPlaying;

    public void Play()
    {
        m_Index = 0;
        m_Timer = 0;
        m_IsPlaying = true;
        ShowFrame();
    }

    public void Stop()
    {
        m_IsPlaying = false;
    }

    void Update()
    {
        if (!m_IsPlaying || m_Sprites.Length == 0) return;
        m_Timer += Time.deltaTime;
        if (m_Timer >= m_Interval)
        {
            // Subtracting instead of zeroing keeps the remainder: with an interval of 0.1, a timer
            // of 0.13 leaves 0.03 toward the next frame. A long frame still advances only one
            // sprite.
            m_Timer -= m_Interval;
            m_Index = (m_Index + 1) % m_Sprites.Length;
            ShowFrame();
        }
    }

    private void ShowFrame()
    {
        if (m_Sprites.Length > 0)
        {
            GetComponent<Image>().sprite = m_Sprites[m_Index];
        }
    }
}
