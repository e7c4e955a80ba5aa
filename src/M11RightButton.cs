/*
 * Turns a held pointer into a repeating press. Once the pointer has been down longer than interval
 * seconds, Update invokes onPress every frame, and releasing or leaving the object invokes
 * onRelease once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class M11RightButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private bool isPointerDown;
    private float recordTime;

    public float interval = 0.1f;

    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();
      
    void Update()
    {
        if(isPointerDown)
        {
            // Time.time is scaled, so a slowed time scale lengthens the wait; a release before
            // interval fires onRelease with no onPress.
            if(Time.time - recordTime > interval)
            {
                onPress.Invoke();
            }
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
  
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isPointerDown) return;
        isPointerDown = false;
        onRelease.Invoke();
    }
}
