using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player's device does (a save folder, the GameManager object, frames) and
/// fills prefab assets before the game instantiates them, as the editor would.
/// </summary>
static class Play
{
    public static string SaveFolder { get; private set; }

    /// <summary>A fresh save, with progress when mission is above 0; fill runs once the bundles are loaded.</summary>
    public static void Start(int mission = 0, Action fill = null)
    {
        SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Restart(mission, fill);
    }

    /// <summary>Starts the game again on the same save.</summary>
    public static void Restart(int mission = 0, Action fill = null)
    {
        EngineHost.Reset(SaveFolder);
        if (mission > 0) PlayerPrefs.SetInt("Mission", mission);
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineHost.Step();
        fill?.Invoke();
        EngineHost.Step(2);
    }

    public static void Seconds(float seconds) { EngineHost.Step((int)Math.Ceiling(seconds * 30)); }

    public static T Prefab<T>(string name) { return AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name).GetComponent<T>(); }

    public static T Window<T>(WindowName name) where T : WindowBase { return WindowManager.Instance.GetWindow<T>(name); }

    /// <summary>A new child object of the prefab part, carrying T.</summary>
    public static T Child<T>(Component parent, string name = "Child") where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>Adds T to the object with its fields as the editor gives a new component.</summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        T part = go.AddComponent<T>();
        Placeholder.Fill(part, go, new System.Collections.Generic.List<Type> { typeof(T) });
        return part;
    }

    public static T Part<T>(Component parent) where T : Component
    {
        return Add<T>(Child<RectTransform>(parent, typeof(T).Name).gameObject);
    }

    public static T[] Children<T>(Component parent, int count) where T : Component
    {
        T[] result = new T[count];
        for (int i = 0; i < count; i++) result[i] = Child<T>(parent, typeof(T).Name + i);
        return result;
    }

    public static GameObject[] Objects(Component parent, int count)
    {
        return Array.ConvertAll(Children<RectTransform>(parent, count), t => t.gameObject);
    }

    /// <summary>Runs frames until the condition holds, waiting for real time where a request is under way.</summary>
    public static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++) { EngineHost.Step(); System.Threading.Thread.Sleep(10); }
    }

    /// <summary>The first component of that type in the scene.</summary>
    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in EngineHost.AllObjects()) if (go.GetComponent<T>() != null) return go.GetComponent<T>();
        return null;
    }

    public static string Text(string id) { return LanguageManager.Instance.GetText(id); }

    public static Sprite[] Sprites(int count)
    {
        Sprite[] result = new Sprite[count];
        for (int i = 0; i < count; i++) result[i] = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Sprite" + i);
        return result;
    }

    /// <summary>What the game printed as errors while the action ran.</summary>
    public static string Errors(Action action)
    {
        StringWriter errors = new StringWriter();
        TextWriter old = Console.Error;
        Console.SetError(errors);
        try { action(); } finally { Console.SetError(old); }
        return errors.ToString();
    }
}
