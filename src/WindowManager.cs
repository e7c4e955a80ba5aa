/*
 * Keeps one instance per WindowName. The first OpenWindow for a name instantiates its prefab from
 * the prefabs bundle, parents it under UIRoot and calls Init; that call and every later one then
 * call Open. GetWindow and CloseWindow only look in this cache, so before the first open they give
 * null or do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Windows are created from their prefab under UIRoot on first open and kept for later opens.
/// </summary>
public class WindowManager
{
    private static WindowManager m_Instance;

    private Dictionary<WindowName, WindowBase> m_WindowDic = new Dictionary<WindowName, WindowBase>();

    public static WindowManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new WindowManager();
            }

            return m_Instance;
        }
    }

    public void Init()
    {
        // Clears only the cache: windows already created are not destroyed here, so a later open
        // creates a new copy.
        m_WindowDic.Clear();
    }

    public T OpenWindow<T>(WindowName Name) where T : WindowBase
    {
        WindowBase l_Window;
        if (!m_WindowDic.TryGetValue(Name, out l_Window))
        {
            GameObject l_WindowGo = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
            l_Window = Object.Instantiate(l_WindowGo).GetComponent<WindowBase>();
            // Passing false keeps the prefab's local position, rotation and scale relative to
            // UIRoot, instead of keeping its world placement.
            l_Window.transform.SetParent(UIRoot.Instance.transform, false);
            l_Window.Init(Name);
            m_WindowDic.Add(Name, l_Window);
        }

        l_Window.Open();
        // Throws InvalidCastException if the prefab's WindowBase is not a T.
        return (T)l_Window;
    }

    /// <summary>
    /// Null when the window was never opened.
    /// </summary>
    public T GetWindow<T>(WindowName Name) where T : WindowBase
    {
        WindowBase l_Window;
        m_WindowDic.TryGetValue(Name, out l_Window);
        return (T)l_Window;
    }

    public void CloseWindow(WindowName Name)
    {
        WindowBase l_Window;
        if (m_WindowDic.TryGetValue(Name, out l_Window))
        {
            l_Window.Close();
        }
    }
}
