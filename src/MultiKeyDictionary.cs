/*
 * Two-level map: this outer Dictionary holds an inner dictionary of second keys to values for each
 * first key.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 多key字典
/// </summary>
/// <typeparam name="T1"></typeparam>
/// <typeparam name="T2"></typeparam>
/// <typeparam name="T3"></typeparam>
public class MultiKeyDictionary<T1, T2, T3>
        : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            // Reading an absent first key adds and returns a new empty inner dictionary, so reads
            // never throw but do grow the map.
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> result;
            TryGetValue(key, out result);
            return result;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dic;
        // Unlike the indexer, a missing first key leaves dic null and adds nothing.
        TryGetValue(key1, out dic);
        if (dic == null)
        {
            return false;
        }
        return dic.ContainsKey(key2);
    }

}
