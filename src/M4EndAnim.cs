/*
 * Blocks input via the loading background at start; EndAnim reports mission success.
 */
using UnityEngine;
using UnityEngine.UI;

public class M4EndAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
    }
	
    public void EndAnim()
    {
        Window_Result.Succ();
    }
}
