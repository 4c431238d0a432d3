/*
 * Two-level dictionary keyed by T1 and then T2, where reading an outer key creates its inner
 * dictionary on demand.
 */
using System.Collections.Generic;






public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{

    /// <summary>
    /// This hides the base indexer only when called through this type, and a read of a missing key
    /// adds an empty inner dictionary.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
			Dictionary<T2, T3> ret;
			TryGetValue(key, out ret);
            return ret;
        }

    }

    /// <summary>
    /// Returns false when key1 is absent, because TryGetValue leaves the out value null.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dictionary;
        TryGetValue(key1, out dictionary);
        if (dictionary == null)
        {
            return false;
        }

        return dictionary.ContainsKey(key2);
    }
}
