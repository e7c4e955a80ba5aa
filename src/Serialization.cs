using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Dictionary in a form JsonUtility can write: its keys and values as two lists.
/// </summary>
[Serializable]
public class Serialization<TKey, TValue>
{
    [SerializeField]
    private List<TKey> keys;
    [SerializeField]
    private List<TValue> values;

    public Serialization(Dictionary<TKey, TValue> Target)
    {
        keys = new List<TKey>(Target.Keys);
        values = new List<TValue>(Target.Values);
    }

    public Dictionary<TKey, TValue> ToDictionary()
    {
        Dictionary<TKey, TValue> l_Dic = new Dictionary<TKey, TValue>();
        for (int i = 0; i < keys.Count; i++)
        {
            l_Dic.Add(keys[i], values[i]);
        }
        return l_Dic;
    }
}
