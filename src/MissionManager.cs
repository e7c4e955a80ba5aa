/*
 * Manages levels, panels and popups under the UI root's mission and popup panels. OpenMission
 * keeps one current mission, loading each mission prefab once and caching it, and CloseMissionNow
 * destroys the instance. Panels open and close in stack order, optionally behind a black fade.
 * Popups are tracked in an opened list: its last entry is on top, and the list decides whether the
 * popup background shows. Normal popups are registered by name, while bag popups are built from
 * prefabs and cached by name until DestroyBagPop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
    private static MissionManager m_Instance;

    private Dictionary<string, BagPopBase> m_BagPopDic = new Dictionary<string, BagPopBase>();

    private Dictionary<string, PopBase> m_PopDic = new Dictionary<string, PopBase>();

    private Dictionary<MissionName, MissionBase> m_MissionDic = new Dictionary<MissionName, MissionBase>();

    /// <summary>
    /// Prefabs are kept after their instances are destroyed, so reopening a mission skips the
    /// bundle load.
    /// </summary>
    private Dictionary<string, GameObject> m_MissionPrefabDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Panels close in the reverse of the order they were opened.
    /// </summary>
    private Stack<PanelBase> m_PanelCloseStacks = new Stack<PanelBase>();

    /// <summary>
    /// Visible popups in order; the last entry is the top one. Both normal and bag popups are
    /// listed here.
    /// </summary>
    private List<PopBase> m_OpenedPops = new List<PopBase>();
  

    public static MissionManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<MissionManager>();
            }

            return m_Instance;
        }
    }

    public RectTransform m_MissionPanel { get; private set; }

    public RectTransform m_PopPanel { get; private set; }

    public MissionBase m_MissionNow { get; private set; }

    /// <summary>
    /// Must run after UIRoot exists, since it takes both panels from it.
    /// </summary>
    public void Init()
    {
        m_MissionPanel = UIRoot.Instance.m_MissionPanel;
        m_PopPanel = UIRoot.Instance.m_PopPanel;
    }

    public void ClearAll()
    {
        foreach (KeyValuePair<MissionName, MissionBase> l_Mission in m_MissionDic)
        {
            Destroy(l_Mission.Value.gameObject);
        }

        m_MissionDic.Clear();

        DestroyAllPop();
    }

    public void OpenMission(MissionName Name)
    {
        //如果有当前关卡，则先关闭已打开的关卡
        if (m_MissionNow != null)
        {
            CloseMissionNow();
        }

        MissionBase l_Mission;

        // CloseMissionNow removes the closed mission from the dictionary, so reopening the same
        // mission builds a new instance and clears the operation flags again.
        if (!m_MissionDic.TryGetValue(Name, out l_Mission))
        {
            GameObject l_MissionGo;
            if (!m_MissionPrefabDic.TryGetValue(Name.ToString(), out l_MissionGo))
            {
                l_MissionGo = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
                m_MissionPrefabDic.Add(Name.ToString(), l_MissionGo);
            }

            l_Mission = Instantiate(l_MissionGo).GetComponent<MissionBase>();
            // Passing false keeps the prefab's local layout under the panel instead of its world
            // position.
            l_Mission.transform.SetParent(m_MissionPanel, false);
            l_Mission.Init(Name);
            m_MissionDic.Add(Name, l_Mission);
            GameDataManager.ClearOperation();
        }

        m_MissionNow = l_Mission;
        l_Mission.Open();
    }

    public void CloseMissionNow()
    {
        // Throws if no mission is current. It closes, uncaches and destroys the instance, so the
        // next open starts again from the prefab.
        m_MissionNow.Close();
        m_MissionDic.Remove(m_MissionNow.m_MissionName);
        Destroy(m_MissionNow.gameObject);
        m_MissionNow = null;
    }

    public void OpenPanel(PanelBase PanelBase)
    {
        m_PanelCloseStacks.Push(PanelBase);
        // Index 0 of m_IsDrakOpenClose asks for the black fade on opening and index 1 on closing.
        // With the fade, Open runs inside the ShowBlack callback and the black is hidden
        // afterwards. The panel is pushed before that, so a ClosePanel call during the fade pops
        // this panel.
        if (PanelBase.m_IsDrakOpenClose[0])
        {
            UIRoot.Instance.ShowBlack(false, () =>
            {
                PanelBase.Open();
                UIRoot.Instance.HideBlack(false);
            });
        }
        else
        {
            PanelBase.Open();
        }
    }

    public void ClosePanel()
    {
        // Pop throws on an empty stack, so each ClosePanel needs an earlier OpenPanel.
        PanelBase PanelBase = m_PanelCloseStacks.Pop();
        if (PanelBase.m_IsDrakOpenClose[1])
        {
            UIRoot.Instance.ShowBlack(false, () =>
            {
                PanelBase.Close();
                UIRoot.Instance.HideBlack(false);
            });
        }
        else
        {
            PanelBase.Close();
        }
    }

    /// <summary>
    /// Closes every stacked panel at once, newest first, with no black fade.
    /// </summary>
    public void CloseAllPanel()
    {
        while (m_PanelCloseStacks.Count > 0) m_PanelCloseStacks.Pop().Close();
    }

    public void OpenPop(PopBase PopBase)
    {
        // Registration is by GameObject name and happens only on a popup's first open; only then
        // is it reparented and placed at (0, 118).
        if (!m_PopDic.ContainsKey(PopBase.name))
        {
            m_PopDic.Add(PopBase.name, PopBase);
            PopBase.transform.SetParent(m_PopPanel, false);
            PopBase.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 118);
        }

        // Removing before adding moves an already open popup to the top instead of listing it
        // twice.
        m_OpenedPops.Remove(PopBase);
        m_OpenedPops.Add(PopBase);
        UIRoot.Instance.ShowPops(PopBase.m_ShowBG);
        PopBase.transform.SetAsLastSibling();
        PopBase.Open();
    }

    public void OpenBagPop(string BagPopName)
    {
        BagPopBase BagPopBase;
        if (!m_BagPopDic.TryGetValue(BagPopName, out BagPopBase))
        {
            var pop = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, BagPopName);
            BagPopBase = Instantiate(pop).GetComponent<BagPopBase>();
            BagPopBase.Init(BagPopName);
            m_BagPopDic.Add(BagPopName, BagPopBase);
            BagPopBase.transform.SetParent(m_PopPanel, false);
            BagPopBase.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 118);
        }

        m_OpenedPops.Remove(BagPopBase);
        m_OpenedPops.Add(BagPopBase);
        UIRoot.Instance.ShowPops(BagPopBase.m_ShowBG);
        BagPopBase.transform.SetAsLastSibling();
        BagPopBase.Open();
    }

    public void ClosePop()
    {
        if (m_OpenedPops.Count <= 0) return;
        m_OpenedPops[m_OpenedPops.Count - 1].Close();
        m_OpenedPops.RemoveAt(m_OpenedPops.Count - 1);

            if (m_OpenedPops.Count <= 0)
            {
                UIRoot.Instance.HidePops();
            }
            else
            {

                // The background stays on if any remaining popup wants it. Example: remaining
                // popups with m_ShowBG false and true keep it on.
                var l_ShowBG = false;
                for (var i = 0; i < m_OpenedPops.Count; i++)
                {
                    l_ShowBG |= m_OpenedPops[i].m_ShowBG;
                }
                UIRoot.Instance.m_PopBGTrans.GetComponent<Image>().enabled = l_ShowBG;
                m_OpenedPops[m_OpenedPops.Count - 1].transform.SetAsLastSibling();
            }

    }

    public void CloseAllPop()
    {
        // Closes every open popup but keeps them registered, so they can be opened again.
        // DestroyAllPop destroys the normal ones instead.
        for (var i = 0; i < m_OpenedPops.Count; i++)
        {
            m_OpenedPops[i].Close();
        }

        m_OpenedPops.Clear();
        UIRoot.Instance.HidePops();
    }

    public void DestroyAllPop()
    {
        // Bag pops are not in m_PopDic and survive this; they are removed only by DestroyBagPop,
        // when the bag is cleared with the level.
        foreach (PopBase l_PopBase in m_PopDic.Values)
        {
            Destroy(l_PopBase.gameObject);
        }

        m_OpenedPops.Clear();
        m_PopDic.Clear();
        UIRoot.Instance.HidePops();
    }

    public void DestroyBagPop(string Name)
    {
        // Unknown names are ignored. The next OpenBagPop with this name loads and initializes a
        // new instance.
        if (m_BagPopDic.ContainsKey(Name))
        {
            Destroy(m_BagPopDic[Name].gameObject);
            m_BagPopDic.Remove(Name);
        }
    }
}
