// The host's part of the game, what Unity does when the player starts it: create the start scene's
// GameManager object, run frames, and show what is on screen (here: printed).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The save folder: the stand-in's default, or the one given.
        EngineHost.Reset(args.Length > 0 ? args[0] : Application.persistentDataPath);
        new GameObject("GameManager").AddComponent<GameManager>();
        EngineHost.Step(90);

        Console.WriteLine("On screen:");
        foreach (GameObject go in EngineHost.AllObjects().Where(g => g.activeInHierarchy && g.transform.m_Parent != null))
        {
            if (go.GetComponent<MissionBase>() != null) Console.WriteLine("  mission " + go.GetComponent<MissionBase>().m_MissionName);
            if (go.GetComponent<WindowBase>() != null) Console.WriteLine("  window  " + go.GetComponent<WindowBase>().m_WindowName);
        }
    }
}
