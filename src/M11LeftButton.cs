/*
 * Turns a pointer hold into a repeating event. Once the pointer has been held for interval
 * seconds, onPress fires on every frame until the pointer lifts or leaves the button, and
 * onRelease then fires once.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class M11LeftButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private bool isPointerDown;
    private float recordTime;

    public float interval = 0.1f;

    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();


    void Update()
    {
        // For example, pressed at t = 2.0 with an interval of 0.1, onPress starts on the first
        // frame after 2.1. A tap shorter than the interval fires only onRelease.
        if (isPointerDown && Time.time - recordTime > interval)
        {
            onPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        recordTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isPointerDown) return;
        isPointerDown = false;
        onRelease.Invoke();
    }

    /// <summary>
    /// Dragging off the button counts as release; a press is released once.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isPointerDown) return;
        isPointerDown = false;
        onRelease.Invoke();
    }
}
