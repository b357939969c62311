/*
 * Delegate shapes for pluggable array sorting and two-argument predicates.
 */
using System.Collections.Generic;

namespace BellaVia.Utilities
{
    public delegate void Sorter<T>(T[] array, IComparer<T> pred);
    public delegate bool BinaryPredicate<T>(T x, T y);
}
