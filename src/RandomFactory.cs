/*
 * Random-pick helpers. The Rnd extensions return a random element of an array or a sequence.
 * RandomFactory returns an entry of Objects by index or at random.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class RandomExtensions
{
    public static T Rnd<T>(this T[] items)
    {
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Length - 1.
        // An empty array throws.
        return items[Random.Range(0, items.Length)];
    }

    public static T Rnd<T>(this IEnumerable<T> items)
    {
        var list = items.ToList();
        // Count() enumerates items again, so the sequence must yield the same elements both times.
        return list[Random.Range(0, items.Count())];
    }
}

public class RandomFactory
{
    public GameObject[] Objects;

    public GameObject Get(int i)
    {
        // An out-of-range index gives null. GetRandom on an empty array gets Range(0, 0), which is
        // 0, and so returns null.
        if ((i >= 0) && (i < Objects.Length))
        {
            return Objects[i];
        }
        else
        {
            return null;
        }
    }

    public GameObject GetRandom()
    {
        return Get(Random.Range(0, Objects.Length));
    }
}
