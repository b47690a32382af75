/*
 * Keeps items in a list sorted by descending double key, so Peek returns the item with the highest
 * key. Items can also be found and removed by exact key. They are stored as object and cast back
 * to T on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ScoredQueue<T> {
    private readonly List<KeyValuePair<double, object>> list = new List<KeyValuePair<double, object>>();
    public ScoredQueue() {
    }
    public int Count {
        get {
            return list.Count;
        }
    }
    public T Peek() {
        if (list.Count == 0) {
            throw new InvalidOperationException(ErrorText.QueueEmpty());
        }
        return (T)list[0].Value;
    }
    /// <summary>
    /// The whole list is re-sorted after each add, so keys 2, 5, 3 end up ordered 5, 3, 2.
    /// List.Sort is not stable, so equal keys keep no set order.
    /// </summary>
    public void Enqueue(double key, T item) {
        list.Add(new KeyValuePair<double, object>(key, (object)item));
        list.Sort(CompareByKeyDescending);
    }
    public bool ContainsKey(double key) {
        return list.Any(pair => pair.Key == key);
    }
    /// <summary>
    /// Keys are compared with ==, so a NaN key never matches. The method returns right after
    /// Remove, so the enumeration is never resumed.
    /// </summary>
    public T RemoveByKey(double key) {
        foreach (KeyValuePair<double, object> pair in list) {
            if (pair.Key == key) {
                list.Remove(pair);
                return (T)pair.Value;
            }
        }
        throw new InvalidOperationException(ErrorText.KeyNotFound(key));
    }
    private static int CompareByKeyDescending(KeyValuePair<double, object> first, KeyValuePair<double, object> second) {
        return -first.Key.CompareTo(second.Key);
    }
}
