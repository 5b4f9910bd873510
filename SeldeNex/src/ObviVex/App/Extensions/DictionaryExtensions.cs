/*
 * Adds a key only when it is absent and reports whether it did, leaving an existing entry's value
 * unchanged.
 */
using System.Collections.Generic;

namespace ObviVex.App.Extensions
{
    public static class DictionaryExtensions
    {
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
            {
                return false;
            }

            dictionary.Add(key, value);

            return true;
        }
    }
}
