using System;
using System.Collections;
using System.Collections.Generic;
using BellaVia.Utilities;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Delegate for algorithms with user defined compare methods.
    /// </summary>
    /// <returns>
    /// False if item does not met the condition, else true.
    /// </returns>
    public delegate bool CopyIfCondition<T>(T item); 

    /// <summary>
    /// Delegate to compare two things.
    /// </summary>
    /// <returns>
    /// True if items are equal, else false.
    /// </returns>
    public delegate bool EqualityComparer<T>(T rhs, T lhs);

    /// <summary>
    /// Algorithm interface.
    /// </summary>
    public interface IAlgorithm
    {
        /// <summary>
        /// Removes duplicate items from the list in place.
        /// </summary>
        void Unique<T>(IList<T> theList) where T : IEquatable<T>;
        /// <summary>
        /// Returns a new list of type T holding only the items for which condition is true.
        /// </summary>
        T CopyIf<T, U>(T sourceList, CopyIfCondition<U> condition) where T : IList<U>, new();
    	bool AreEqual<T>(IList<T> left, IList<T> right) where T : IEquatable<T>;
		bool AreEqualGeneric<T>(IEnumerable<T> lhs, IEnumerable<T> rhs, EqualityComparer<T> comparer);
		/// <summary>
		/// Compares the keys and runs comparer on the values.
		/// </summary>
		bool AreEqualDict<T, U>(IDictionary<T, U> lhs, IDictionary<T, U> rhs, EqualityComparer<U> comparer);
		bool AreEqualDict<T, U>(IDictionary<T, U> lhs, IDictionary<T, U> rhs) where U : IEquatable<U>;
		/// <summary>
		/// Grows the list to count items; the Initialized version fills new slots with new T(), the
		/// other does not.
		/// </summary>
		void EnlargeInitialized<T>(IList<T> list, int count) where T : new();
		void EnlargeNonInitialized<T>(IList<T> list, int count);
    }
}
