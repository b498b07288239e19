/*
 * List helpers for seeded shuffling, filtering, padding, random picking and slicing; the random
 * ones use Unity's global generator.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class ListExtension
{
    public static IEnumerable<T> Shuffle<T>(this List<T> list, int seed)
    {
        int lastSeed = UnityEngine.Random.seed;
        // The global seed is swapped in and restored afterwards; ToList forces the ordering to run
        // before the restore, since a lazy OrderBy would sort later with whatever seed was current
        // then.
        UnityEngine.Random.seed = seed;
        List<T> shuffled = list.OrderBy(e => UnityEngine.Random.value).ToList<T>();
        UnityEngine.Random.seed = lastSeed;

        return shuffled;
    }

    public static IEnumerable<int> IndexesWhere<T>(this List<T> list, Func<T, bool> predicate)
    {
        // Lazy: indices are tested against the list when enumerated, not when this is called.
        return Enumerable.Range(0, list.Count).Where(i => predicate(list[i]));
    }

    /// <summary>
    /// Appends count default values; zero or a negative count adds nothing.
    /// </summary>
    public static void Fill<T>(this List<T> empty, int count)
    {
        for(int i = 0; i < count; i++)
            empty.Add(default(T));
    }

    /// <summary>
    /// Repeats the first element count times; an empty list throws once count is above zero.
    /// </summary>
    public static List<T> Duplicate<T>(this List<T> singleton, int count)
    {
        return Enumerable.Range(0, count).Select(i => singleton.First<T>()).ToList<T>();
    }

    public static IEnumerable<T> Append<T>(this IEnumerable<T> list, IEnumerable<T> other)
    {
        List<T> append = new List<T>();

        append.AddRange(list);
        append.AddRange(other);

        return append;
    }

    public static TSource RandomOneAndRemove<TSource>(this List<TSource> list)
    {
        // Integer Range excludes the upper bound, so index falls in 0 to Count-1; an empty list
        // gives 0 and the indexer throws.
        int index = UnityEngine.Random.Range(0, list.Count);
        
        var picked = list[index];
        
        list.RemoveAt(index);
                        
        return picked;
    }
    
    public static IEnumerable<TSource> TakeFromMiddle<TSource>(this List<TSource> list, int count)
    {
        List<TSource> newList = new List<TSource>();

        // Starts at the element just before the midpoint, then clamps so count items fit; e.g.
        // Count 10 and count 4 give start 4 and take indices 4 to 7.
        int start = (list.Count / 2) - 1;
        
        start = Mathf.Clamp(start,0,list.Count - count);
        
        for(int i = 0; i<count; i++)
        {
            newList.Add(list[i+start]);
        }
        
        return newList;
    }

    public static string MkString<T>(this IEnumerable<T> list, string separator)
    {
        return string.Empty;
    }

    public static Dictionary<K, V> WithoutNullValues<K, V>(this Dictionary<K, V> dic)
    {
        return dic.ToList<KeyValuePair<K, V>>().Where(kvp => kvp.Value != null).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
    }

    public static List<T> WithoutNullValues<T>(this List<T> list)
    {
        return list.Where(e => e != null).ToList<T>();
    }

	public static bool ContentsEqual<T>(this List<T> list, List<T> other)
	{
        // Compares count and membership only, so [a, a, b] and [a, b, b] count as equal.
        return list.Count == other.Count && list.All(e => other.Contains(e));
	}
}
