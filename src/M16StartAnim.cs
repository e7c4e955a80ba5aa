/*
 * Turns raycasting for the loading background on while enabled and off when disabled; PlayStart
 * hides M16Start and shows Panel1.
 */
using UnityEngine;
using UnityEngine.Events;

public class M16StartAnim : MonoBehaviour {

    public GameObject M16Start;
    public GameObject Panel1;

    private void OnEnable()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
    }
    void OnDisable()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = false;
    }
    public void PlayStart()
    {
        M16Start.SetActive(false);
        Panel1.SetActive(true);
    }
}
