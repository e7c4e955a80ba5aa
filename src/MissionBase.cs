/*
 * Base for missions. Init stores the name and allocates step flags, and it must run before
 * m_StepNow is used. Open brings the mission to the front and, for missions whose enum value is 1
 * or more, shows an interstitial ad. Close hides it and clears the mission manager and bag.
 * Success and Failed block input and open the result window after a delay. StartChat schedules a
 * timed dialogue.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 关卡基类
/// </summary>
public class MissionBase : MonoBehaviour
{
    public MissionName m_MissionName { get; private set; }
    //关卡步骤
    public int m_StepMax;
    /// <summary>
    /// A read returns the first incomplete step from 1 up, or 1 if all are done. Writing n marks
    /// flag n-1, clamped to the array. With m_StepMax 3, setting 2 marks flag 1, so the next read
    /// returns 2; setting 1 marks flag 0, which reads never examine.
    /// </summary>
    public int m_StepNow { get { for (int i = 1; i < m_StepComplete.Length; i++) if (m_StepComplete[i] == false) return i; return 1; }
                            set { m_StepComplete[Mathf.Clamp(value - 1, 0, m_StepMax)] = true; } }
    public bool[] m_StepComplete;
    //广告
    public bool isAdInterstitial = false;
    float waitTime;


    //动作字典，用于操作成功验证
    internal Dictionary<string, bool> m_OperationDic = new Dictionary<string, bool>();
    public virtual void Init(MissionName Name)
    {
        m_MissionName = Name;

        // One extra flag, so indexes 1 to m_StepMax are valid step numbers.
        m_StepComplete = new bool[m_StepMax + 1];
    }
    public virtual void Open()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        if ((int)m_MissionName >= 1)
        {
            AdManager.Instance.ShowInterstitialAd_WaitTime(false);
        }
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
        MissionManager.Instance.ClearAll();
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).Clear();
        isAdInterstitial = false;
    }

    public void Success(float Time = 0f)
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CoroutineManager.Instance.DelayStart(Time, () => { WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Success(); });
    }
    public void Failed(float Time = 0f)
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        CoroutineManager.Instance.DelayStart(Time, () => { WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed(); });
    }


    public void Btn_PanelClose()
    {
        MissionManager.Instance.ClosePanel();
    }

    public void StartChat(RectTransform[] Trans, Text[] Texts, int[] ChatSide, string[] ChatIndex, Action FinishCallBack)
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        float time = 0f;

        //循环对话
        for (int i = 0; i < ChatIndex.Length; i++)
        {
            // The loop variable is copied so each delayed callback sees its own line rather than
            // the final value of i.
            int index = i;
            string chatText = LanguageManager.Instance.GetText(ChatIndex[i]);

            //对话间隔时间
            float chatTime = chatText.Length * AppConst.ChatSpeed;

            CoroutineManager.Instance.DelayStart(time,
                () =>
                {
                    //如果说话对象改变
                    if (index == 0)
                    {
                        Trans[ChatSide[index]].DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
                    }
                    else if (ChatSide[index] != ChatSide[index - 1])
                    {
                        Trans[ChatSide[index - 1]].DOScale(Vector3.zero, 0.25f);
                        Trans[ChatSide[index]].DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
                    }
                    Texts[ChatSide[index]].SetChatText(chatText, chatTime);
                });
            //以对话间隔与延迟时间作为循环间隔
            time += 1 + chatTime;
        }
        CoroutineManager.Instance.DelayStart(time, () => { FinishCallBack(); });
    }


    public virtual void DoFail(string operationName) { }
    /// <summary>
    /// 成功启动接口，发生了正确的操作
    /// </summary>
    public virtual void Succ() { }

    float testTime = 10f;
    void Update()
    {
    }
}
