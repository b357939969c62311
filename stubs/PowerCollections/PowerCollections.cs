// Stand-in for the Wintellect.PowerCollections library, which no package registry here serves.
// It holds only the members the library calls and hands the work on to the base class library.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A set of distinct items (Add, Contains).
    /// </summary>
    public class Set<T> : HashSet<T>
    {
    }

    /// <summary>
    /// Algorithms on collections.
    /// </summary>
    public static class Algorithms
    {
        /// <summary>
        /// Reorders the list so that the items that satisfy the predicate come first.
        /// </summary>
        /// <returns>The number of items that satisfy the predicate.</returns>
        public static int Partition<T>(IList<T> list, Predicate<T> predicate)
        {
            int matched = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                if (predicate(list[i]))
                {
                    T item = list[i];
                    list[i] = list[matched];
                    list[matched++] = item;
                }
            }
            return matched;
        }

        /// <summary>
        /// A read-only view of the dictionary: changes through it throw NotSupportedException.
        /// </summary>
        public static IDictionary<TKey, TValue> ReadOnly<TKey, TValue>(IDictionary<TKey, TValue> dictionary)
        {
            return new ReadOnlyDictionary<TKey, TValue>(dictionary);
        }
    }
}
