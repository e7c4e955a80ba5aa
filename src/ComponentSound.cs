/*
 * Plays the effect named in m_SoundName whenever the UI event system reports a click on this
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ComponentSound : MonoBehaviour, IPointerClickHandler
{
    public string m_SoundName;


    public void OnPointerClick(PointerEventData eventData)
    {
        SoundManager.Instance.PlayEffect(m_SoundName);
    }
}
