using System.IO;
using UnityEngine;

/// <summary>
/// Save files under Application.persistentDataPath.
/// </summary>
public static class FileManager
{
    private static string GetPath(string Name)
    {
        return Path.Combine(Application.persistentDataPath, Name);
    }

    /// <summary>
    /// The file's text, or null when there is no such file.
    /// </summary>
    public static string ReadFile(string Name)
    {
        string l_Path = GetPath(Name);
        return File.Exists(l_Path) ? File.ReadAllText(l_Path) : null;
    }

    public static void WriteFile(string Name, string Text)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(Name), Text);
    }

    public static void DeleteFile(string Name)
    {
        File.Delete(GetPath(Name));
    }
}
