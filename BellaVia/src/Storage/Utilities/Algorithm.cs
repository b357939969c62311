/*
 * Generic list and dictionary helpers: removing adjacent duplicates, filtering into a new list,
 * comparing sequences or dictionaries element by element, and padding a list to a minimum size.
 * The overloads without a comparer wrap IEquatable Equals in a lambda and pass it to the
 * comparer-delegate versions, which hold the walking logic. A null list is skipped by Unique and
 * the Enlarge methods. In the comparisons it counts as unequal unless both sides are the same
 * reference, and CopyIf throws on it.
 */
using System;
using System.Collections.Generic;

namespace BellaVia.Storage.Utilities
{
    /// <summary>
    /// Some very abstract Algorithm you need all the time.
    /// </summary>
    public class Algorithm : IAlgorithm
    {
        #region IAlgorithm Members

        /// <summary>
        /// Removes only adjacent duplicates, keeping the first of each run: [1,1,2,1] becomes
        /// [1,2,1]. Indices are gathered in ascending order and removed from the last one back, so
        /// each RemoveAt leaves the still-pending lower indices valid.
        /// </summary>
        public void Unique<T>(IList<T> theList) 
            where T : IEquatable<T>
        {
            var listOfIndicesToRemoveBackwards = new List<Int32>();

            if (null != theList)
            {
                if (0 < theList.Count)
                {
                    // look for duplicates to remove from current theList
                    T lastOfFoundEquals = theList[0];
                    for (Int32 i = 1; i < theList.Count; ++i)
                    {
                        T currentSourceItem = theList[i];
                        
                        if (lastOfFoundEquals.Equals(currentSourceItem))
                        {
                            listOfIndicesToRemoveBackwards.Add(i);
                        }
                        else
                        {
                            lastOfFoundEquals = currentSourceItem;
                        }
                    }
                    
                    // Remove duplicates backwards from result list
                    for (Int32 i = listOfIndicesToRemoveBackwards.Count; i > 0; --i)
                    {
                        theList.RemoveAt(listOfIndicesToRemoveBackwards[i-1]);
                    }
                }                
            }
        }

        /// <summary>
        /// Builds a fresh T and adds each item for which condition returns true, keeping source
        /// order; a null source throws ArgumentNullException.
        /// </summary>
        public T CopyIf<T, U>(T sourceList, CopyIfCondition<U> condition)
            where T : IList<U>, new()
        {
            if (null != sourceList)
            {
                T resultList = new T();
                foreach (U sourceItem in sourceList)
                {
                        if(condition(sourceItem))
                        {
                            resultList.Add(sourceItem);
                        }
                }
                return resultList;
            }
            throw new ArgumentNullException(nameof(sourceList));
        }


        public bool AreEqual<T>(IList<T> left, IList<T> right)
            where T : IEquatable<T>
        {
            return AreEqualGeneric(left, right, (lhs, rhs) => (lhs.Equals(rhs)));
        }

        /// <summary>
        /// Walks both sequences in lockstep and returns true only when every pair matches and both
        /// end on the same step; [1,2] against [1,2,3] gets through two pairs, then left ends while
        /// right still has an item, and the result is false.
        /// </summary>
        public bool AreEqualGeneric<T>(IEnumerable<T> lhs, IEnumerable<T> rhs, EqualityComparer<T> comparer)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (lhs == null || rhs == null)
            {
                return false;
            }

            using (IEnumerator<T> iLeft = lhs.GetEnumerator())
            {
                using (IEnumerator<T> iRight = rhs.GetEnumerator())
                {
                    while (true)
                    {
                        bool left = iLeft.MoveNext();
                        bool right = iRight.MoveNext();
                        if (left)
                        {
                            if (right)
                            {
                                if (comparer(iLeft.Current, iRight.Current))
                                {
                                    continue;
                                }
                                return false;
                            }
                            break;
                        }
                        // Reached only once left has ended, so this breaks to the final false
                        // exactly when right still has an item.
                        if (left || right)
                        {
                                break;
                        }
                        return true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Equal counts plus every lhs key found in rhs with a matching value proves equality, so
        /// no reverse pass over rhs is needed. Keys and Values of lhs are enumerated side by side,
        /// pairing the nth key with the nth value, which relies on both collections yielding
        /// entries in the same order.
        /// </summary>
        public bool AreEqualDict<T, U>(IDictionary<T, U> lhs, IDictionary<T, U> rhs, EqualityComparer<U> comparer)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (lhs == null || rhs == null || lhs.Count != rhs.Count)
            {
                return false;
            }

            ICollection<T> leftKeys = lhs.Keys;
            ICollection<U> leftValues = lhs.Values;

            using (IEnumerator<T> iLeft = leftKeys.GetEnumerator())
            {
                using (IEnumerator<U> iRightValue = leftValues.GetEnumerator())
                {
                    while (true)
                    {
                        bool hasKey = iLeft.MoveNext();
                        bool hasValue = iRightValue.MoveNext();
                        if (hasKey && hasValue)
                        {
                            if (rhs.TryGetValue(iLeft.Current, out U rValue))
                            {
                                if (comparer(rValue, iRightValue.Current))
                                {
                                    continue;
                                }
                                return false;
                            }
                            break;
                        }

                        // Reached once an enumerator has ended; with equal counts both end
                        // together and the result is true.
                        return !hasKey && !hasValue;
                    }
                    return false;
                }
            }
        }

        public bool AreEqualDict<T,U>(IDictionary<T,U> lhs, IDictionary<T, U> rhs)
            where U : IEquatable<U>
        {
            return AreEqualDict(lhs, rhs, (l, r) => (l.Equals(r)));
        }

        /// <summary>
        /// Appends new T() until Count reaches count, each a separate instance; a count at or below
        /// Count changes nothing.
        /// </summary>
        public void EnlargeInitialized<T>(IList<T> list, Int32 count)
            where T : new()
        {
            if(null != list)
            {
                while(list.Count < count)
                {
                    list.Add(new T());
                }
            }
        }

        /// <summary>
        /// Same as EnlargeInitialized but pads with default(T), which is null for reference types.
        /// </summary>
        public void EnlargeNonInitialized<T>(IList<T> list, Int32 count)
        {
            if(null != list)
            {
                while(list.Count < count)
                {
                    list.Add(default(T));
                }
            }
        }
        #endregion IAlgorithm Members
    }
}
