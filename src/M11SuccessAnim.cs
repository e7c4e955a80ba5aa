/*
 * Marks the mission won. On enable it restores normal music; on start it resets the time scale,
 * enables loading-background raycasts and records M11Success once. DoSucc reports success to
 * Window_Result.
 */
using DG.Tweening;
using UnityEngine;

public class M11SuccessAnim : MonoBehaviour
{
    private void OnEnable()
    {
        SoundManager.Instance.PlayBGM(SoundName.bgm_normal);
    }
    
    private void OnDisable()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        
        GameManager.Instance.GameTimeScale(1f);
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;

        if(GameDataManager.GetOperation("M11Success") == false)
        {
            GameDataManager.SetOperation("M11Success");
        }
    }

    public void DoSucc()
    {
        Window_Result.Succ();
    }
}
