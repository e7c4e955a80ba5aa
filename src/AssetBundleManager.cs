/*
 * Starts asynchronous loads of bundle files named after AssetBundleNames in the streaming assets
 * folder, keeps one request per name, and takes assets from a loaded bundle on demand. A load must
 * be started before LoadAsset is called for that name. The loads are finished once
 * IsLoadAseetBundle reads false, and Init drops every request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the asset bundles from StreamingAssets; each bundle is the folder of its name.
/// </summary>
public class AssetBundleManager
{
    private static AssetBundleManager m_Instance;

    private Dictionary<AssetBundleNames, AssetBundleCreateRequest> m_Requests = new Dictionary<AssetBundleNames, AssetBundleCreateRequest>();

    public static AssetBundleManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AssetBundleManager();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// True while any bundle is still loading.
    /// </summary>
    public bool IsLoadAseetBundle
    {
        get
        {
            foreach (AssetBundleCreateRequest l_Request in m_Requests.Values)
            {
                if (!l_Request.isDone) return true;
            }
            return false;
        }
    }

    public void Init()
    {
        m_Requests.Clear();
    }

    public void LoadAssetBundleAsync(AssetBundleNames Name)
    {
        m_Requests[Name] = AssetBundle.LoadFromFileAsync(System.IO.Path.Combine(Application.streamingAssetsPath, Name.ToString()));
    }

    public T LoadAsset<T>(AssetBundleNames Name, string AssetName) where T : Object
    {
        // A name that has not been passed to LoadAssetBundleAsync since the last Init throws
        // KeyNotFoundException here, because the dictionary indexer is used rather than
        // TryGetValue.
        return m_Requests[Name].assetBundle.LoadAsset<T>(AssetName);
    }
}
