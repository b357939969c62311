/*
 * Sorts variable replacement entries by their Key, in descending order.
 */
using System;
using System.Collections.Generic;
using BellaVia.Data.Transfer.ObjectModel;


namespace BELLAVIA.AIDA.MINOS.d
{
    public class ReplacementComparer : IComparer<VariableReplacementEntryBase>
    {
        #region Члены IComparer<VariableReplacementEntryBase>

        public virtual System.Int32 Compare(VariableReplacementEntryBase lhs, VariableReplacementEntryBase rhs)
        {
            // Comparing rhs with lhs reverses the natural key order: when lhs.Key is less than
            // rhs.Key the result is positive, so the larger key sorts first.
            return rhs.Key.CompareTo(lhs.Key);
        }

        #endregion
    }
}
