/*
 * Sorts a permutation of indices instead of the data itself. CreateSortInfo fills the indices with
 * 0..n-1 and sorts them with a comparer that compares the container elements those indices select,
 * so afterwards indices[k] is the original position of the k-th item in sorted order. The
 * permutation can be read through SortInfo, viewed as a reordered sequence through IndexView
 * without moving anything, or applied in place by SortSameOrder to one list or to several parallel
 * lists and arrays, keeping their rows aligned. FromSortInfo and AssignSortInfo accept a
 * permutation directly and copy their input. SortSameOrder and IndexView require containers of
 * exactly Count items.
 */
using System;
using System.Collections.Generic;

namespace BellaVia.Utilities {
/********************************************************************************************/
public sealed class IndirectSorter : BellaVia.Generic.ICloneable<BellaVia.Utilities.IndirectSorter>, System.ICloneable {
    /// <summary>
    /// A shared zero-length array for new sorters; Init allocates a fresh array whenever the
    /// requested size differs from Count.
    /// </summary>
    static readonly int[] EMPTY = new int[0];
	/// <summary>
	/// The permutation: indices[k] is the original position of the element that belongs at sorted
	/// position k.
	/// </summary>
	int[] indices;

    private void Init(int size) {
        // Reuses the existing array when the size is unchanged, then resets it to the identity
        // 0,1,...,size-1 so every sort starts from the original order.
        if (size != Count)
            indices = new int[size];
        for (int i = 0; i < size; ++i)
            indices[i] = i;
    }

    static void CheckIndices(IList<int> indices) {
    }

    #region constructors
    public IndirectSorter() {
        indices = EMPTY;
    }

    public IndirectSorter(IndirectSorter rhs) {
        int sz = rhs.indices.Length;
        indices = new int[sz];
        Array.Copy(rhs.indices, 0, indices, 0, sz);
    }

    private enum UserInfo { Tag };
    /// <summary>
    /// The tag parameter only selects these private overloads for the FromSortInfo factories; its
    /// value is never read.
    /// </summary>
    private IndirectSorter(int[] info, UserInfo tag) {
        CheckIndices(info);
        int sz = info.Length;
        indices = new int[sz];
        Array.Copy(info, 0, indices, 0, sz);
    }

    private IndirectSorter(IList<int> info, UserInfo tag) {
        CheckIndices(info);
        int sz = info.Count;
        indices = new int[sz];
        info.CopyTo(indices, 0);
    }

    private IndirectSorter(IEnumerable<int> info, UserInfo tag) {
        // The sequence is enumerated once into a list before it is stored as an array.
        List<int> l = new List<int>(info);
        CheckIndices(l);
        indices = l.ToArray();
    }

    // unnatural factory methods
    public static IndirectSorter FromSortInfo(int[] info) {
        return new IndirectSorter(info, UserInfo.Tag);
    }

    public static IndirectSorter FromSortInfo(IList<int> info) {
        return new IndirectSorter(info, UserInfo.Tag);
    }

    public static IndirectSorter FromSortInfo(IEnumerable<int> info) {
        return new IndirectSorter(info, UserInfo.Tag);
    }
    #endregion

    #region array-like behaviors
    public int Count {
        get {
            return indices.Length;
        }
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the sorter's permutation through it.
    /// </summary>
    public int[] ToSortInfoArray() {
        int sz = indices.Length;
        int[] result = new int[sz];
        Array.Copy(indices, 0, result, 0, sz);
        return result;
    }

	/// <summary>
	/// The input is copied, so later changes to info do not affect the sorter. SortSameOrder relies
	/// on it holding each index 0..Count-1 exactly once.
	/// </summary>
	public void AssignSortInfo(int[] info) {
        CheckIndices(info);
		int sz = info.Length;
        indices = new int[sz];
		Array.Copy(info, 0, indices, 0, sz);
	}
		
	public void AssignSortInfo(IList<int> info) {
        CheckIndices(info);
		int sz = info.Count;
        indices = new int[sz];
		info.CopyTo(indices, 0);
	}

	public void AssignSortInfo(IEnumerable<int> info) {
        List <int> l = new List<int>(info);
        CheckIndices(l);
        indices = l.ToArray();
	}
	#endregion

	#region create sort infos

    // these assume a contigious list, which is likely to be a List<T> or an array
    // other containers are likely to need a value taken in case dereferencing an iterator is costly
	public void CreateSortInfo<T>(IList<T> cont, IComparer<T> pred) {
		Init(cont.Count);
		// Array.Sort is not stable, so elements that compare equal may end up in either order.
		// Example: values {30,10,20} give indices {1,2,0}.
		Array.Sort(indices, new IndexSortWrapper1<T>(cont, pred));
	}

	public void CreateSortInfo<T>(IList<T> cont, IComparer<T> pred, Sorter<int> sorter) {
		Init(cont.Count);
		// The caller-supplied sorter receives the identity array and the index comparer and must
		// reorder that array in place.
		sorter(indices, new IndexSortWrapper1<T>(cont, pred));
	}
	
	public void CreateSortInfo<T>(IList<T> cont) {
		Init(cont.Count);
		// Comparer<T>.Default relies on T's IComparable implementation; the sort throws when T
		// offers none.
		Array.Sort(indices, new IndexSortWrapper1<T>(cont, Comparer<T>.Default));
	}

	public void CreateSortInfo<T>(IList<T> cont, Sorter<int> sorter) {
		Init(cont.Count);
		sorter(indices, new IndexSortWrapper1<T>(cont, Comparer<T>.Default));
	}

	public void CreateSortInfo<T>(IList<T> cont, Comparison<T> pred) {
		Init(cont.Count);
		Array.Sort(indices, new IndexSortWrapper2<T>(cont, pred));
	}

	public void CreateSortInfo<T>(IList<T> cont, Comparison<T> pred, Sorter<int> sorter) {
		Init(cont.Count);
		sorter(indices, new IndexSortWrapper2<T>(cont, pred));
	}
	
	public void CreateSortInfo<T>(IList<T> cont, BinaryPredicate<T> less) {
		Init(cont.Count);
		Array.Sort(indices, new IndexSortWrapper3<T>(cont, less));
	}

	public void CreateSortInfo<T>(IList<T> cont, BinaryPredicate<T> less, Sorter<int> sorter) {
		Init(cont.Count);
		sorter(indices, new IndexSortWrapper3<T>(cont, less));
	}
	#endregion
    #region simple wrappers for Comparer<T>, Comparison<T> and BinaryPredicate<T>

    private sealed class IndexSortWrapper1<T> : IComparer<int> {
        readonly IList<T> cont;
        readonly IComparer<T> pred;
        internal IndexSortWrapper1(IList<T> cont, IComparer<T> pred) {
            if (cont == null)
                throw new ArgumentNullException("IList");
            if (pred == null)
                throw new ArgumentNullException("IComparer");
            this.cont = cont;
            this.pred = pred;
        }

        /// <summary>
        /// Turns a comparison of two indices into a comparison of the elements they select.
        /// </summary>
        public int Compare(int i, int j) {
            return pred.Compare(cont[i], cont[j]);
        }
    }

    private sealed class IndexSortWrapper2<T> : IComparer<int> {
        readonly IList<T> cont;
        readonly Comparison<T> pred;
        internal IndexSortWrapper2(IList<T> cont, Comparison<T> pred) {
            if (cont == null)
                throw new ArgumentNullException("IList");
            if (pred == null)
                throw new ArgumentNullException("Comparison");
            this.cont = cont;
            this.pred = pred;
        }

        public int Compare(int i, int j) {
            return pred(cont[i], cont[j]);
        }

    }

    private sealed class IndexSortWrapper3<T> : IComparer<int> {
        readonly IList<T> cont;
        readonly BinaryPredicate<T> less;
        internal IndexSortWrapper3(IList<T> cont, BinaryPredicate<T> less) {
            if (cont == null)
                throw new ArgumentNullException("IList");
            if (less == null)
                throw new ArgumentNullException("BinaryPredicate");
            this.cont = cont;
            this.less = less;
        }

        public int Compare(int i, int j) {
            // Builds a three-way result from a strict less-than: less gives -1, greater gives 1,
            // otherwise 0. The predicate may be called twice for each comparison.
            if (less(cont[i], cont[j]))
                return -1;
            if (less(cont[j], cont[i]))
                return 1;
            return 0;
        }
    }
	#endregion	

	#region apply sorted order

    void Swap<T>(IList<T> items, int i, int j) {
        T t = items[i];
        items[i] = items[j];
        items[j] = t;
    }

    void Swap<T>(ref T x, ref T y) {
        T t = x;
        x = y;
        y = t;
    }


    /// <summary>
    /// Applies the permutation in place, so position i receives the item originally at indices[i].
    /// It works on a copy: positions before i are final, and local[p] for those records where the
    /// item swapped out of p went, so following that chain from indices[i] finds the item's current
    /// spot. Example: items a,b,c with indices 2,0,1: i=0 swaps 0 and 2, giving c,b,a, and sets
    /// local[0]=2; i=1 starts at 0, follows to 2 and swaps 1 and 2, giving c,a,b. The last position
    /// then needs no step.
    /// </summary>
    public void SortSameOrder<T>(IList<T> items) {
        int sz = items.Count;
        // A count mismatch throws before anything moves.
        if (sz != Count)
            throw new ArgumentException("items.Count != Count");
        // Returning early keeps the loop bound sz - 1 from being -1, which i would never reach.
        if (sz == 0)
            return;
        int[] local = ToSortInfoArray();
        for (int i = 0; i != sz - 1; ++i) {
            int nxt = local[i];
            while (nxt < i)
                nxt = local[nxt];
            if (nxt != i)
                Swap(items, i, nxt);
            local[i] = nxt;
        }
    }

    public void SortSameOrder<T>(IList<IList<T>> items) {
        // With no lists there is nothing to reorder; otherwise every list must have exactly Count
        // items, checked before any swap.
        if (items.Count == 0)
            return;
        int sz = Count;
        foreach(IList<T> l in items) {
            if (sz != l.Count)
                throw new ArgumentException("item.Count != Count");
        }
        if (sz == 0)
            return;
        int[] local = ToSortInfoArray();
        for (int i = 0; i != sz - 1; ++i) {
            int nxt = local[i];
            while (nxt < i)
                nxt = local[nxt];
            if (nxt != i) {
                // Every list gets the same swap, so entries at the same position in different
                // lists stay together.
                foreach (IList<T> l in items)
                    Swap(l, i, nxt);
            }
            local[i] = nxt;
        }
    }

    /// <summary>
    /// The same cycle walk as the list overloads, applied to jagged arrays; every inner array must
    /// have Count elements.
    /// </summary>
    public void SortSameOrder<T>(T[][] items) {
        if (items.Length == 0)
            return;
        int sz = Count;
        foreach (T[] a in items) {
            if (sz != a.Length)
                throw new ArgumentException("item.Length != Count");
        }
        if (sz == 0)
            return;
        int[] local = ToSortInfoArray();
        for (int i = 0; i != sz - 1; ++i) {
            int nxt = local[i];
            while (nxt < i)
                nxt = local[nxt];
            if (nxt != i) {
                foreach (T[] a in items)
                    Swap(a, i, nxt);
            }
            local[i] = nxt;
        }
    }

    /// <summary>
    /// Treats each row j as one parallel sequence and permutes the columns (the second dimension),
    /// swapping the same pair of columns in every row.
    /// </summary>
    public void SortSameOrder<T>(T[,] items) {
        int n = items.GetLength(0);
        // With zero rows, this returns before the column count is compared with Count.
        if (n == 0)
            return;
        int cnt = items.GetLength(1);
        int sz = Count;
        if (sz != cnt)
            throw new ArgumentException("items.GetLength(1) != Count");
        if (cnt == 0)
            return;
        int[] local = ToSortInfoArray();
        for (int i = 0; i != sz - 1; ++i) {
            int nxt = local[i];
            while (nxt < i)
                nxt = local[nxt];
            if (nxt != i) {
                for (int j = 0; j < n; ++j)
                    Swap(ref items[j, i], ref items[j, nxt]);
            }
            local[i] = nxt;
        }
    }
	#endregion

	#region iterators
	
	/// <summary>
	/// A read-only live view of the permutation that reads outer.indices on each access, so it
	/// reflects later CreateSortInfo or AssignSortInfo calls.
	/// </summary>
	public class SortInfoIterator : IEnumerable<int> {
		readonly IndirectSorter outer;

        internal SortInfoIterator(IndirectSorter outer) {
			this.outer = outer;
		}

		public int Length {
			get { return outer.indices.Length; }
		}
		
		public int this[int index] {
			get { return outer.indices[index]; }
		}

		#region interface-derived methods

		public IEnumerator<int> GetEnumerator() {
			for (int i = 0, sz = Length; i < sz; ++i)
				yield return this[i];
		}
        #endregion

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
	}

    /// <summary>
    /// Presents cont in sorted order without moving it: element k is cont[indices[k]].
    /// </summary>
    public sealed class IndexIterator<T> : IEnumerable<T> {
        readonly IndirectSorter outer;
        readonly IList<T> cont;
        internal IndexIterator(IndirectSorter outer, IList<T> cont) {
            if (cont == null)
                throw new ArgumentNullException("IList");
            // The counts are compared only here; later changes to cont or to the sorter are not
            // checked again.
            if (cont.Count != outer.Count)
                throw new ArgumentException("cont.Count != Count");
            this.outer = outer;
            this.cont = cont;
        }

        public int Length {
            get { return cont.Count; }
        }

        public T this[int index] {
            get { return cont[outer.indices[index]]; }
        }

        #region interface-derived methods

        public IEnumerator<T> GetEnumerator() {
            for (int i = 0, sz = Length; i < sz; ++i)
                yield return this[i];
        }
        #endregion

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    #endregion

    public IndirectSorter.SortInfoIterator SortInfo {
        get {
            return new IndirectSorter.SortInfoIterator(this);
        }
    }

    public IndirectSorter.IndexIterator<T> IndexView<T>(IList<T> cont) {
        return new IndirectSorter.IndexIterator<T>(this, cont);
    }

    #region BellaVia.Generic.ICloneable<IndirectSorter> Members

    /// <summary>
    /// A deep copy: the clone owns a separate index array.
    /// </summary>
    public IndirectSorter Clone() {
        return new IndirectSorter(this);
    }

    object System.ICloneable.Clone() {
        return Clone();
    }

    #endregion
}
/********************************************************************************************/
}
